/*
 * Holds a ModelSetPin as response data, mirroring EvGetSetPin, and passes the other arguments to
 * EvBase.
 */
using Miretra.EventManager;


namespace EventsAndModels
{
    public class EvPutSetPin : EvBase
    {
        public EvPutSetPin(object sender, int errorCode, int requestId, ModelSetPin responseData) :
            base(sender, errorCode, requestId) => _responseData = responseData;
    }
}

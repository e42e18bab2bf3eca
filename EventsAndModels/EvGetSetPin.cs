/*
 * Holds a ModelSetPin as request data and passes the remaining constructor arguments to EvBase.
 */
using Miretra.EventManager;


namespace EventsAndModels
{
    public class EvGetSetPin : EvBase
    {
        public EvGetSetPin(object sender, int errorCode, int requestId, ModelSetPin requestData) :
            base(sender, errorCode, requestId) => _requestData = requestData;
    }
}

/*
 * Event whose ModelGetKayakoSettings payload is kept as request data, with the other arguments
 * going to EvBase.
 */
using Miretra.EventManager;


namespace EventsAndModels
{
    public class EvGetGetKayakoSettings : EvBase
    {
        public EvGetGetKayakoSettings(object sender, int errorCode, int requestId, ModelGetKayakoSettings requestData) :
            base(sender, errorCode, requestId) => _requestData = requestData;
    }
}

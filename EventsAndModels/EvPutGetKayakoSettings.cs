/*
 * Counterpart of EvGetGetKayakoSettings that keeps the same model as response data rather than
 * request data.
 */
using Miretra.EventManager;


namespace EventsAndModels
{
    public class EvPutGetKayakoSettings : EvBase
    {
        public EvPutGetKayakoSettings(object sender, int errorCode, int requestId, ModelGetKayakoSettings responseData) :
            base(sender, errorCode, requestId) => _responseData = responseData;
    }
}

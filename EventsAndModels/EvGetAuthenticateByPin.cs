/*
 * Wraps a ModelAuthenticateByPin as request data and passes sender, error code and request id to
 * EvBase.
 */
using Miretra.EventManager;


namespace EventsAndModels
{
    public class EvGetAuthenticateByPin : EvBase
    {
        public EvGetAuthenticateByPin(object sender, int errorCode, int requestId, ModelAuthenticateByPin requestData) :
            base(sender, errorCode, requestId) => _requestData = requestData;
    }
}

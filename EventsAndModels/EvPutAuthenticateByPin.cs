/*
 * Uses the same model type as EvGetAuthenticateByPin but stores it as response data, not request
 * data.
 */
using Miretra.EventManager;


namespace EventsAndModels
{
    public class EvPutAuthenticateByPin : EvBase
    {
        public EvPutAuthenticateByPin(object sender, int errorCode, int requestId, ModelAuthenticateByPin responseData) :
            base(sender, errorCode, requestId) => _responseData = responseData;
    }
}

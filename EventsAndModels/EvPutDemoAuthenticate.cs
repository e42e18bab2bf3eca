/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelDemoAuthenticate in
 * the inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutDemoAuthenticate: EvBase
    {
        public EvPutDemoAuthenticate(object sender, int errorCode, int requestId, ModelDemoAuthenticate responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

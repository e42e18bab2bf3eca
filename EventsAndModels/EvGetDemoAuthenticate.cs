/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelDemoAuthenticate in
 * the inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetDemoAuthenticate: EvBase
    {
        public EvGetDemoAuthenticate(object sender, int errorCode, int requestId, ModelDemoAuthenticate requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

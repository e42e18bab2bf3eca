/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelInit in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetInit: EvBase
    {
        public EvGetInit(object sender, int errorCode, int requestId, ModelInit requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelSaveBill in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetSaveBill: EvBase
    {
        public EvGetSaveBill(object sender, int errorCode, int requestId, ModelSaveBill requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

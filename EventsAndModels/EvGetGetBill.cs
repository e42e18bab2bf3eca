/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetBill in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetGetBill: EvBase
    {
        public EvGetGetBill(object sender, int errorCode, int requestId, ModelGetBill requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

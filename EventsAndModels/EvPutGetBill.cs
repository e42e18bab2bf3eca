/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetBill in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutGetBill: EvBase
    {
        public EvPutGetBill(object sender, int errorCode, int requestId, ModelGetBill responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

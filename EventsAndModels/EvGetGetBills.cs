/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetBills in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetGetBills: EvBase
    {
        public EvGetGetBills(object sender, int errorCode, int requestId, ModelGetBills requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

/*
 * Passes sender, error code and request id to EvBase and keeps the given
 * ModelGetSettlementAccounts in the inherited _requestData member, nothing else.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetGetSettlementAccounts: EvBase
    {
        public EvGetGetSettlementAccounts(object sender, int errorCode, int requestId, ModelGetSettlementAccounts requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

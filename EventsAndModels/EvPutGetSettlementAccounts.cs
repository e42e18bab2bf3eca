/*
 * Passes sender, error code and request id to EvBase and keeps the given
 * ModelGetSettlementAccounts in the inherited _responseData member, nothing else.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutGetSettlementAccounts: EvBase
    {
        public EvPutGetSettlementAccounts(object sender, int errorCode, int requestId, ModelGetSettlementAccounts responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

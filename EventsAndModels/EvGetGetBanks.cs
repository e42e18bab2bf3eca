/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelBanksList in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetGetBanks: EvBase
    {
        public EvGetGetBanks(object sender, int errorCode, int requestId, ModelBanksList requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

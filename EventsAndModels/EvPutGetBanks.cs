/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelBanksList in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutGetBanks: EvBase
    {
        public EvPutGetBanks(object sender, int errorCode, int requestId, ModelBanksList responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelContractorModify in
 * the inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutContractorModify: EvBase
    {
        public EvPutContractorModify(object sender, int errorCode, int requestId, ModelContractorModify responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

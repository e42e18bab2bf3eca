/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelContractorModify in
 * the inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetContractorModify: EvBase
    {
        public EvGetContractorModify(object sender, int errorCode, int requestId, ModelContractorModify requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

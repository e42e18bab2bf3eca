/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelContractorDelete in
 * the inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetContractorDelete: EvBase
    {
        public EvGetContractorDelete(object sender, int errorCode, int requestId, ModelContractorDelete requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

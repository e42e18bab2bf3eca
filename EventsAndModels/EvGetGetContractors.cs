/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetContractors in
 * the inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetGetContractors: EvBase
    {
        public EvGetGetContractors(object sender, int errorCode, int requestId, ModelGetContractors requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

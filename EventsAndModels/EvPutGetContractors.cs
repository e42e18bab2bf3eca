/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetContractors in
 * the inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutGetContractors: EvBase
    {
        public EvPutGetContractors(object sender, int errorCode, int requestId, ModelGetContractors responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

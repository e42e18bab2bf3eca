/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelContractorDelete in
 * the inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutContractorDelete: EvBase
    {
        public EvPutContractorDelete(object sender, int errorCode, int requestId, ModelContractorDelete responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

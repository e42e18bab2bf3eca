/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelContractor in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetContractor: EvBase
    {
        public EvGetContractor(object sender, int errorCode, int requestId, ModelContractor requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

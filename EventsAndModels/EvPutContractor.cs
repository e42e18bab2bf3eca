/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelContractor in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutContractor: EvBase
    {
        public EvPutContractor(object sender, int errorCode, int requestId, ModelContractor responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

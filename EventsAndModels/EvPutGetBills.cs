/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetBills in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutGetBills: EvBase
    {
        public EvPutGetBills(object sender, int errorCode, int requestId, ModelGetBills responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

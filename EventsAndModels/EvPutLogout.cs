/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelLogout in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutLogout: EvBase
    {
        public EvPutLogout(object sender, int errorCode, int requestId, ModelLogout responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

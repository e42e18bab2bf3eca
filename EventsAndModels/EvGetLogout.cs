/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelLogout in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetLogout: EvBase
    {
        public EvGetLogout(object sender, int errorCode, int requestId, ModelLogout requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

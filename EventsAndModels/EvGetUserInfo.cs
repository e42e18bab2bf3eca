/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelUserInfo in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetUserInfo: EvBase
    {
        public EvGetUserInfo(object sender, int errorCode, int requestId, ModelUserInfo requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

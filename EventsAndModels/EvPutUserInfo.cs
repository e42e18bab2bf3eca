/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelUserInfo in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutUserInfo: EvBase
    {
        public EvPutUserInfo(object sender, int errorCode, int requestId, ModelUserInfo responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

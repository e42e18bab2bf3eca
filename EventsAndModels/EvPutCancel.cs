/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelCancel in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutCancel: EvBase
    {
        public EvPutCancel(object sender, int errorCode, int requestId, ModelCancel responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

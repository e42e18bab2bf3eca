/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelInit in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutInit: EvBase
    {
        public EvPutInit(object sender, int errorCode, int requestId, ModelInit responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetSettings in the
 * inherited _responseData member, nothing else.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutGetSettings: EvBase
    {
        public EvPutGetSettings(object sender, int errorCode, int requestId, ModelGetSettings responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

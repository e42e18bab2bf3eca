/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelPicture in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutPicture: EvBase
    {
        public EvPutPicture(object sender, int errorCode, int requestId, ModelPicture responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

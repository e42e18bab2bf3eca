/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelPicture in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetPicture: EvBase
    {
        public EvGetPicture(object sender, int errorCode, int requestId, ModelPicture requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelFirmAccountInfo in
 * the inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetFirmAccountInfo: EvBase
    {
        public EvGetFirmAccountInfo(object sender, int errorCode, int requestId, ModelFirmAccountInfo requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

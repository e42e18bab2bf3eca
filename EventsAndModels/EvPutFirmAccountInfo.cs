/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelFirmAccountInfo in
 * the inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutFirmAccountInfo: EvBase
    {
        public EvPutFirmAccountInfo(object sender, int errorCode, int requestId, ModelFirmAccountInfo responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

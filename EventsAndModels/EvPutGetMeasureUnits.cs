/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelMeasureUnitsList in
 * the inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutGetMeasureUnits: EvBase
    {
        public EvPutGetMeasureUnits(object sender, int errorCode, int requestId, ModelMeasureUnitsList responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

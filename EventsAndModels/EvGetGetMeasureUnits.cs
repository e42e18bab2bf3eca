/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelMeasureUnitsList in
 * the inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetGetMeasureUnits: EvBase
    {
        public EvGetGetMeasureUnits(object sender, int errorCode, int requestId, ModelMeasureUnitsList requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

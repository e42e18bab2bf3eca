/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetSettings in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetGetSettings: EvBase
    {
        public EvGetGetSettings(object sender, int errorCode, int requestId, ModelGetSettings requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelCancel in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetCancel: EvBase
    {
        public EvGetCancel(object sender, int errorCode, int requestId, ModelCancel requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

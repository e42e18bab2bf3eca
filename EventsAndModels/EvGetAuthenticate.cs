/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelAuthenticate in the
 * inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetAuthenticate: EvBase
    {
        public EvGetAuthenticate(object sender, int errorCode, int requestId, ModelAuthenticate requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

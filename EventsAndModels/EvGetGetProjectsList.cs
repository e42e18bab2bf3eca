/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetProjectsList in
 * the inherited _requestData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvGetGetProjectsList: EvBase
    {
        public EvGetGetProjectsList(object sender, int errorCode, int requestId, ModelGetProjectsList requestData) : base(sender, errorCode, requestId)
        { _requestData = requestData; }
    }
}

/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelGetProjectsList in
 * the inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutGetProjectsList: EvBase
    {
        public EvPutGetProjectsList(object sender, int errorCode, int requestId, ModelGetProjectsList responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

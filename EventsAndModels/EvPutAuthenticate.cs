/*
 * Passes sender, error code and request id to EvBase and keeps the given ModelAuthenticate in the
 * inherited _responseData member.
 */
using GALRARIX.DataContracts;
using ProtoBuf;
using Miretra.EventManager;

namespace EventsAndModels
{
    public class EvPutAuthenticate: EvBase
    {
        public EvPutAuthenticate(object sender, int errorCode, int requestId, ModelAuthenticate responseData) : base(sender, errorCode, requestId)
        { _responseData = responseData; }
    }
}

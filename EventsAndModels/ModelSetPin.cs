/*
 * Protobuf model for both SetPin events, holding request and response headers plus the PIN.
 */
using ProtoBuf;


namespace EventsAndModels
{
    [ProtoContract]
    public class ModelSetPin
    {
        [ProtoMember(1)]
        public RequestHeader requestHeader;

        [ProtoMember(2)]
        public ResponseHeader responseHeader;

        [ProtoMember(3)]
        public string Pin;

    }
}

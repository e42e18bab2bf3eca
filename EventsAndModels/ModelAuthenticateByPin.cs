/*
 * Protobuf model carried by both EvGetAuthenticateByPin and EvPutAuthenticateByPin, holding
 * headers, a PIN and a flag.
 */
using ProtoBuf;


namespace EventsAndModels
{
    [ProtoContract]
    public class ModelAuthenticateByPin
    {
        [ProtoMember(1)]
        public RequestHeader requestHeader;

        [ProtoMember(2)]
        public ResponseHeader responseHeader;

        [ProtoMember(3)]
        public string Pin;

        [ProtoMember(4)]
        public bool IsAuthenticated;
    }
}

/*
 * Protobuf model carried by both Kayako settings events, with tags 1 to 4 fixing the wire format;
 * renumbering them breaks data serialized with the old numbers.
 */
using ProtoBuf;


namespace EventsAndModels
{
    [ProtoContract]
    public class ModelGetKayakoSettings
    {
        [ProtoMember(1)]
        public RequestHeader requestHeader;

        [ProtoMember(2)]
        public ResponseHeader responseHeader;

        [ProtoMember(3)]
        public bool ChatTrialEnabled;

        [ProtoMember(4)]
        public bool IsTrialMode;

    }
}

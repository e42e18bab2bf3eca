/*
 * protobuf-net message with request and response headers at tags 1 and 2, a NewKayakoPost at 3 and
 * PostId at 4.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelCreateKayakoPost
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public NewKayakoPost Post;
    [ProtoMember(4)]
    public int PostId;
  }
}

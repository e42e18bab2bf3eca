/*
 * protobuf-net message with request and response headers at tags 1 and 2, a NewKayakoChat at 3 and
 * ChatId at 4.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelCreateKayakoChat
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public NewKayakoChat Chat;
    [ProtoMember(4)]
    public int ChatId;
  }
}

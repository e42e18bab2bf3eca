/*
 * protobuf-net message that holds only a request header at tag 1 and a response header at tag 2.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelHello
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
  }
}

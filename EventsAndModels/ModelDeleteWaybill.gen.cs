/*
 * protobuf-net message with request and response headers at tags 1 and 2 and an Id at tag 3.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelDeleteWaybill
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public int Id;
  }
}

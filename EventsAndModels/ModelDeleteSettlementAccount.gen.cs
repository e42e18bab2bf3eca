/*
 * protobuf-net message with request and response headers at tags 1 and 2, then FirmId at 3 and Id
 * at 4.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelDeleteSettlementAccount
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public int FirmId;
    [ProtoMember(4)]
    public int Id;
  }
}

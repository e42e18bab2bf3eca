/*
 * protobuf-net message with request and response headers at tags 1 and 2 and a
 * SettlementAccountInfo at tag 3; tag numbers fix the wire layout.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelSaveSettlementAccount
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public GALRARIX.DataContracts.SettlementAccountInfo SettlementAccountInfo;
  }
}

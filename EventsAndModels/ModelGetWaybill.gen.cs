/*
 * protobuf-net message with request and response headers at tags 1 and 2, an Id at tag 3 and a
 * WaybillInfo at tag 4.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelGetWaybill
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public int Id;
    [ProtoMember(4)]
    public GALRARIX.DataContracts.WaybillInfo Waybill;
  }
}

/*
 * protobuf-net message with request and response headers at tags 1 and 2, a WaybillInfo at tag 3
 * and BillId at tag 4.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelCreateWaybillDraft
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public GALRARIX.DataContracts.WaybillInfo Waybill;
    [ProtoMember(4)]
    public int BillId;
  }
}

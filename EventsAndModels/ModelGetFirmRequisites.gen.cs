/*
 * protobuf-net message with request and response headers at tags 1 and 2, a FirmId at 3 and a
 * FirmRequisitesInfo at 4; tag numbers fix the wire layout.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelGetFirmRequisites
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public int FirmId;
    [ProtoMember(4)]
    public GALRARIX.DataContracts.FirmRequisitesInfo FirmRequisitesInfo;
  }
}

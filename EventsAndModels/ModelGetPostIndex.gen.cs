/*
 * protobuf-net message with request and response headers at tags 1 and 2, then the string fields
 * Code, House and Building, a BuildingName at tag 6 and a PostIndex string at tag 7; renumbering
 * any tag breaks data written with the old numbers.
 */
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelGetPostIndex
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public string Code;
    [ProtoMember(4)]
    public string House;
    [ProtoMember(5)]
    public string Building;
    [ProtoMember(6)]
    public GALRARIX.DataContracts.BuildingName BuildingName;
    [ProtoMember(7)]
    public string PostIndex;
  }
}

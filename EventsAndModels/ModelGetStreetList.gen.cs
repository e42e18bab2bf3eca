/*
 * protobuf-net message with headers at tags 1 and 2, CityCode and TextFilter strings at 3 and 4,
 * and a StreetInfo list at 5.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelGetStreetList
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public string CityCode;
    [ProtoMember(4)]
    public string TextFilter;
    /// <summary>
    /// An empty list is not written on the wire, so after deserialization Items can arrive as null.
    /// </summary>
    [ProtoMember(5)]
    public List<GALRARIX.DataContracts.StreetInfo> Items;
  }
}

/*
 * protobuf-net message with headers at tags 1 and 2, a TextFilter string at 3 and a CityInfo list
 * at 4.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelGetCityList
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public string TextFilter;
    /// <summary>
    /// protobuf-net writes no entries for an empty list, so a deserialized Items can be null.
    /// </summary>
    [ProtoMember(4)]
    public List<GALRARIX.DataContracts.CityInfo> Items;
  }
}

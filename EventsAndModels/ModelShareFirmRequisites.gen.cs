/*
 * protobuf-net message with headers at tags 1 and 2, FirmId at 3, a string list Addresses at 4 and
 * Subject at 5.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EventsAndModels
{
  [ProtoContract]
  public class ModelShareFirmRequisites
  {
    [ProtoMember(1)]
    public RequestHeader requestHeader;
    [ProtoMember(2)]
    public ResponseHeader responseHeader;
    [ProtoMember(3)]
    public int FirmId;
    /// <summary>
    /// protobuf-net writes no entries for an empty list, so a deserialized Addresses can be null.
    /// </summary>
    [ProtoMember(4)]
    public List<string> Addresses;
    [ProtoMember(5)]
    public string Subject;
  }
}

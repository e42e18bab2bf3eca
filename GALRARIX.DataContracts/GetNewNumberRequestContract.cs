/*
 * Asks for a new number for a document type, sent by protobuf-net or data-contract serialization.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [ProtoContract(UseProtoMembersOnly = true, Name = "GetNewNumberRequestContract"), DataContract]
  public class GetNewNumberRequestContract
  {
    [DataMember]
    [ProtoMember(1)]
    public int DocType { get; set; }
  }
}

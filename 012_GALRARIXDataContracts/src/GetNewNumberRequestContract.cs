using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [ProtoContract(UseProtoMembersOnly = true, Name = "GetNewNumberRequestContract"), DataContract]
  public class GetNewNumberRequestContract
  {
    /// <summary>
    /// DataMember sets no Name or Order, so this is serialized under its property name.
    /// </summary>
    [DataMember]
    public int DocType { get; set; }
  }
}

/*
 * Wraps one bill to be saved; BillInfo is protobuf field 1 and has no explicit data-contract name.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [ProtoContract(UseProtoMembersOnly = true, Name = "SaveBillRequestContract"), DataContract]
  public class SaveBillRequestContract
  {
    [DataMember]
    [ProtoMember(1)]
    public BillInfo BillInfo { get; set; }
  }
}

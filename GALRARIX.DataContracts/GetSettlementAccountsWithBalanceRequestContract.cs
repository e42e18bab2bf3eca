/*
 * A request that carries a single hash string under protobuf tag 1 and DataMember order 1. Unlike
 * the response types, it has no [Serializable] attribute and no explicit contract name.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [DataContract]
  [ProtoContract(Name = "GetSettlementAccountsWithBalanceRequestContract", UseProtoMembersOnly = true)]
  public class GetSettlementAccountsWithBalanceRequestContract
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string hash;

    [ProtoMember(1)]
    [DataMember(Name = "Hash", Order = 1)]
    public string Hash
    {
      get
      {
        return hash;
      }
      set
      {
        hash = value;
      }
    }
  }
}

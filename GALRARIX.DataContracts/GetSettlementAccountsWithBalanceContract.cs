/*
 * Carries settlement accounts with balances, together with an error code and description, a hash
 * string, a total count and the item list. Each value is a plain get/set over a hidden private
 * field. protobuf-net serializes the values under tags 1 to 5, and DataContractSerializer writes
 * them in the same order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [Serializable]
  [ProtoContract(Name = "GetSettlementAccountsWithBalanceContract", UseProtoMembersOnly = true)]
  [DataContract(Name = "GetSettlementAccountsWithBalanceContract", Namespace = "http://brinonex.org")]
  public class GetSettlementAccountsWithBalanceContract
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int errorCode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string errorDescription;
    /// <summary>
    /// The hash is stored and returned as given; no code here computes or compares it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string hash;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int totalCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<SettlementAccountInfoWithBalance> items;

    [ProtoMember(1)]
    [DataMember(Name = "ErrorCode", Order = 1)]
    public int ErrorCode
    {
      get
      {
        return errorCode;
      }
      set
      {
        errorCode = value;
      }
    }

    [ProtoMember(2)]
    [DataMember(Name = "ErrorDescription", Order = 2)]
    public string ErrorDescription
    {
      get
      {
        return errorDescription;
      }
      set
      {
        errorDescription = value;
      }
    }

    [ProtoMember(3)]
    [DataMember(Name = "Hash", Order = 3)]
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

    /// <summary>
    /// TotalCount is set independently, so nothing keeps it equal to Items.Count.
    /// </summary>
    [DataMember(Name = "TotalCount", Order = 4)]
    [ProtoMember(4)]
    public int TotalCount
    {
      get
      {
        return totalCount;
      }
      set
      {
        totalCount = value;
      }
    }

    /// <summary>
    /// protobuf-net writes no data for an empty list, so after a round trip Items can be null
    /// instead of empty.
    /// </summary>
    [ProtoMember(5)]
    [DataMember(Name = "Items", Order = 5)]
    public List<SettlementAccountInfoWithBalance> Items
    {
      get
      {
        return items;
      }
      set
      {
        items = value;
      }
    }
  }
}

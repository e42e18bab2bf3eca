/*
 * Wraps a contractor sales result with an error code and description, so one message can carry an
 * outcome, a failure or both. Nothing here ties ErrorCode to whether ContractorSales is set; code
 * that reads this type decides that.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [Serializable]
  [ProtoContract(Name = "GetContractorSalesContract", UseProtoMembersOnly = true)]
  [DataContract(Name = "GetContractorSalesContract", Namespace = "http://brinonex.org")]
  public class GetContractorSalesContract
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int errorCode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string errorDescription;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ContractorSales contractorSales;

    [DataMember(Name = "ErrorCode", Order = 1)]
    [ProtoMember(1)]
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

    /// <summary>
    /// The nested object is written under tag 3 as a sub-message; when it is null, protobuf-net
    /// writes nothing for it and the reader gets null back.
    /// </summary>
    [DataMember(Name = "ContractorSales", Order = 3)]
    [ProtoMember(3)]
    public ContractorSales ContractorSales
    {
      get
      {
        return contractorSales;
      }
      set
      {
        contractorSales = value;
      }
    }
  }
}

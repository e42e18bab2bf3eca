/*
 * Returns one bill's details alongside the error code and description, readable by protobuf-net or
 * data-contract serialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [Serializable]
  [ProtoContract(UseProtoMembersOnly = true, Name = "GetBillContract"), DataContract(Name = "GetBillContract", Namespace = "http://accounting.example")]
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  public class GetBillContract
  {
    [ProtoMember(1), DataMember(Name = "ErrorCode", Order = 1)]
    public int ErrorCode { get; set; }

    [ProtoMember(2), DataMember(Name = "ErrorDescription", Order = 2)]
    public string ErrorDescription { get; set; }

    /// <summary>
    /// Tag 3 and Order 3 follow the error fields; BillInfo reads back as null when it was not
    /// written.
    /// </summary>
    [ProtoMember(3), DataMember(Name = "BillInfo", Order = 3)]
    public BillInfo BillInfo { get; set; }
  }
}

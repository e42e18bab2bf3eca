/*
 * Returns a page of bills with an error code, description, hash and total count; each member's
 * protobuf tag equals its data-contract order, so both formats list fields identically.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [Serializable]
  [ProtoContract(UseProtoMembersOnly = true, Name = "GetBillsContract"), DataContract(Name = "GetBillsContract", Namespace = "http://accounting.example")]
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  public class GetBillsContract
  {
    [ProtoMember(1), DataMember(Name = "ErrorCode", Order = 1)]
    public int ErrorCode { get; set; }

    [ProtoMember(2), DataMember(Name = "ErrorDescription", Order = 2)]
    public string ErrorDescription { get; set; }

    [ProtoMember(3), DataMember(Name = "Hash", Order = 3)]
    public string Hash { get; set; }

    [ProtoMember(4), DataMember(Name = "TotalCount", Order = 4)]
    public int TotalCount { get; set; }

    /// <summary>
    /// protobuf-net writes nothing for an empty list, so after a protobuf round trip Items can come
    /// back null rather than empty; check for both before iterating.
    /// </summary>
    [ProtoMember(5), DataMember(Name = "Items", Order = 5)]
    public List<BillInfo> Items { get; set; }
  }
}

/*
 * Carries the outcome of deleting a bill as an error code and description, with matching protobuf
 * tags and data-contract orders so protobuf-net and DataContractSerializer write the fields in the
 * same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [Serializable]
  [ProtoContract(UseProtoMembersOnly = true, Name = "DeleteBillContract"), DataContract(Name = "DeleteBillContract", Namespace = "http://accounting.example")]
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  public class DeleteBillContract
  {
    [ProtoMember(1), DataMember(Name = "ErrorCode", Order = 1)]
    public int ErrorCode { get; set; }

    [ProtoMember(2), DataMember(Name = "ErrorDescription", Order = 2)]
    public string ErrorDescription { get; set; }
  }
}

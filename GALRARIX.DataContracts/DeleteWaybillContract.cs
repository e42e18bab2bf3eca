/*
 * Reports the outcome of deleting a waybill as an error code and description, named the same for
 * WCF data contracts and protobuf-net.
 */
namespace GALRARIX.DataContracts
{
    using System;
    using System.Runtime.Serialization;
    using ProtoBuf;

    [Serializable]
    [DataContract(
        Name = "DeleteWaybillContract",
        Namespace = "http://contracts.example")]
    [ProtoContract(UseProtoMembersOnly = true, Name = "DeleteWaybillContract")]
    public class DeleteWaybillContract
    {
        /// <summary>
        /// Protobuf tag numbers identify fields on the wire, so renumbering breaks data already
        /// serialized.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription { get; set; }
    }
}

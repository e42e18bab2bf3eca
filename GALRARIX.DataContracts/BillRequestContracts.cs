using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request for one bill by id.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetBillRequestContract")]
    [DataContract(Name = "GetBillRequestContract", Namespace = "http://contracts.example")]
    public class GetBillRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }
    }

    /// <summary>
    /// Request to delete one bill by id.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "DeleteBillRequestContract")]
    [DataContract(Name = "DeleteBillRequestContract", Namespace = "http://contracts.example")]
    public class DeleteBillRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }
    }

    /// <summary>
    /// Request to change the payment status of a bill.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "SetBillStatusRequestContract")]
    [DataContract(Name = "SetBillStatusRequestContract", Namespace = "http://contracts.example")]
    public class SetBillStatusRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        /// <summary>
        /// BillPaymentStatus as its number.
        /// </summary>
        [ProtoMember(2)]
        [DataMember(Name = "PaymentStatus", Order = 2)]
        public int PaymentStatus { get; set; }
    }
}

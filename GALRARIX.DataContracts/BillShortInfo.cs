/*
 * Carries the summary fields of one bill as a flat record for list replies such as
 * GetLastDocumentsInfoContract.LastBills, without DocItems. Its tags and orders are numbered apart
 * from BillInfo (BillDate is 5 here but 3 there), so the two classes cannot be read as each other.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Short form of a bill for the last-documents summary; same shape as WaybillShortInfo.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "BillShortInfo")]
    [DataContract(Name = "BillShortInfo", Namespace = "http://contracts.example")]
    public class BillShortInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "Name", Order = 2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "ContractorName", Order = 3)]
        public string ContractorName { get; set; }

        /// <summary>
        /// ContractorId is an int here but a long in BillInfo, so a value copied from BillInfo must
        /// fit in int.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = "ContractorId", Order = 4)]
        public int ContractorId { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "BillDate", Order = 5)]
        public DateTime BillDate { get; set; }

        [ProtoMember(6)]
        [DataMember(Name = "PaymentStatus", Order = 6)]
        public BillPaymentStatus PaymentStatus { get; set; }

        [ProtoMember(7)]
        [DataMember(Name = "Sum", Order = 7)]
        public double Sum { get; set; }

        /// <summary>
        /// Spelled SumNds and SumWithNds, unlike SumNDS and SumWithNDS in BillInfo, so copying
        /// between the two by property name misses these two members.
        /// </summary>
        [ProtoMember(8)]
        [DataMember(Name = "SumNds", Order = 8)]
        public double SumNds { get; set; }

        [ProtoMember(9)]
        [DataMember(Name = "SumWithNds", Order = 9)]
        public double SumWithNds { get; set; }

        /// <summary>
        /// Null when the bill has no payment deadline, as with BillInfo.DeadTimeForBill.
        /// </summary>
        [ProtoMember(10)]
        [DataMember(Name = "DeadTimeForBill", Order = 10)]
        public DateTime? DeadTimeForBill { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Счёт: the whole document with its lines. It is a field of the protobuf models, the body of
    /// the bill contracts sent to the server as JSON, and is kept in GenericCache, so ProtoMember tags
    /// and DataMember names/orders must stay fixed.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "BillInfo")]
    [DataContract(Name = "BillInfo", Namespace = "http://contracts.example")]
    public class BillInfo
    {
        /// <summary>
        /// Id 0 marks a draft that has not been saved on the server yet.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "Name", Order = 2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "BillDate", Order = 3)]
        public DateTime BillDate { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "Type", Order = 4)]
        public BillType Type { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "PaymentStatus", Order = 5)]
        public BillPaymentStatus PaymentStatus { get; set; }

        [ProtoMember(6)]
        [DataMember(Name = "DocumentBaseId", Order = 6)]
        public int DocumentBaseId { get; set; }

        [ProtoMember(7)]
        [DataMember(Name = "IsOnline", Order = 7)]
        public bool IsOnline { get; set; }

        [ProtoMember(8)]
        [DataMember(Name = "ContractorId", Order = 8)]
        public long ContractorId { get; set; }

        [ProtoMember(9)]
        [DataMember(Name = "ContractorName", Order = 9)]
        public string ContractorName { get; set; }

        [ProtoMember(10)]
        [DataMember(Name = "ProjectId", Order = 10)]
        public int ProjectId { get; set; }

        [ProtoMember(11)]
        [DataMember(Name = "ProjectName", Order = 11)]
        public string ProjectName { get; set; }

        [ProtoMember(12)]
        [DataMember(Name = "ProjectNumber", Order = 12)]
        public string ProjectNumber { get; set; }

        [ProtoMember(13)]
        [DataMember(Name = "IsNds", Order = 13)]
        public bool IsNds { get; set; }

        [ProtoMember(14)]
        [DataMember(Name = "NdsMode", Order = 14)]
        public NdsMode NdsMode { get; set; }

        /// <summary>
        /// Document totals are the sums over DocItems (NdsHelper).
        /// </summary>
        [ProtoMember(15)]
        [DataMember(Name = "Sum", Order = 15)]
        public double Sum { get; set; }

        [ProtoMember(16)]
        [DataMember(Name = "SumNDS", Order = 16)]
        public double SumNDS { get; set; }

        [ProtoMember(17)]
        [DataMember(Name = "SumWithNDS", Order = 17)]
        public double SumWithNDS { get; set; }

        /// <summary>
        /// Payment deadline; null when the bill has none.
        /// </summary>
        [ProtoMember(18)]
        [DataMember(Name = "DeadTimeForBill", Order = 18)]
        public DateTime? DeadTimeForBill { get; set; }

        [ProtoMember(19)]
        [DataMember(Name = "DocItems", Order = 19)]
        public List<DocItem> DocItems { get; set; }
    }
}

/*
 * Carries one waybill, with its header data and its lines in DocItems, between client and service
 * in protobuf and data contract form. Besides the fields it shares with StatementInfo, it has a
 * direction, a reason and a reason number, so the shared fields sit at different tags. For
 * example, ContractorId is tag 8 here and tag 7 in StatementInfo, so neither contract can be read
 * as the other. As in StatementInfo, each tag equals its DataMember Order, and protobuf writes
 * only the ProtoMember members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Накладная: the document with its lines; same dual (protobuf and data contract) layout as
    /// BillInfo.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "WaybillInfo")]
    [DataContract(Name = "WaybillInfo", Namespace = "http://contracts.example")]
    public class WaybillInfo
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
        [DataMember(Name = "WaybillDate", Order = 3)]
        public DateTime WaybillDate { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "WaybillStatus", Order = 4)]
        public WaybillStatus WaybillStatus { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "WaybillType", Order = 5)]
        public WaybillType WaybillType { get; set; }

        /// <summary>
        /// DirectionType, like the status, type and reason enums, goes over protobuf as its numeric
        /// value, so renumbering enum members changes what existing waybills mean.
        /// </summary>
        [ProtoMember(6)]
        [DataMember(Name = "DirectionType", Order = 6)]
        public DirectionType DirectionType { get; set; }

        [ProtoMember(7)]
        [DataMember(Name = "DocumentBaseId", Order = 7)]
        public int DocumentBaseId { get; set; }

        [ProtoMember(8)]
        [DataMember(Name = "ContractorId", Order = 8)]
        public long ContractorId { get; set; }

        [ProtoMember(9)]
        [DataMember(Name = "ContractorName", Order = 9)]
        public string ContractorName { get; set; }

        /// <summary>
        /// The bill the waybill was made from, if any.
        /// </summary>
        [ProtoMember(10)]
        [DataMember(Name = "BillId", Order = 10)]
        public int BillId { get; set; }

        [ProtoMember(11)]
        [DataMember(Name = "BillName", Order = 11)]
        public string BillName { get; set; }

        [ProtoMember(12)]
        [DataMember(Name = "ProjectId", Order = 12)]
        public int ProjectId { get; set; }

        [ProtoMember(13)]
        [DataMember(Name = "ProjectName", Order = 13)]
        public string ProjectName { get; set; }

        [ProtoMember(14)]
        [DataMember(Name = "ProjectNumber", Order = 14)]
        public string ProjectNumber { get; set; }

        /// <summary>
        /// WaybillReason and ReasonNumber travel side by side; nothing here checks that a reason
        /// comes with a number.
        /// </summary>
        [ProtoMember(15)]
        [DataMember(Name = "WaybillReason", Order = 15)]
        public WaybillReason WaybillReason { get; set; }

        [ProtoMember(16)]
        [DataMember(Name = "ReasonNumber", Order = 16)]
        public string ReasonNumber { get; set; }

        /// <summary>
        /// Not nullable, so an unset payment date is DateTime.MinValue rather than null.
        /// </summary>
        [ProtoMember(17)]
        [DataMember(Name = "DatePayment", Order = 17)]
        public DateTime DatePayment { get; set; }

        /// <summary>
        /// Invoice (счёт-фактура) data are kept only while this is set.
        /// </summary>
        [ProtoMember(18)]
        [DataMember(Name = "IsInvoice", Order = 18)]
        public bool IsInvoice { get; set; }

        [ProtoMember(19)]
        [DataMember(Name = "NumberInvoice", Order = 19)]
        public string NumberInvoice { get; set; }

        /// <summary>
        /// Nullable, so a waybill can carry no invoice date at all.
        /// </summary>
        [ProtoMember(20)]
        [DataMember(Name = "DateInvoice", Order = 20)]
        public DateTime? DateInvoice { get; set; }

        [ProtoMember(21)]
        [DataMember(Name = "IsNds", Order = 21)]
        public bool IsNds { get; set; }

        [ProtoMember(22)]
        [DataMember(Name = "NdsMode", Order = 22)]
        public NdsMode NdsMode { get; set; }

        /// <summary>
        /// The totals are plain doubles filled in by the sender; nothing here derives them from
        /// DocItems or keeps them consistent.
        /// </summary>
        [ProtoMember(23)]
        [DataMember(Name = "Sum", Order = 23)]
        public double Sum { get; set; }

        [ProtoMember(24)]
        [DataMember(Name = "SumNDS", Order = 24)]
        public double SumNDS { get; set; }

        [ProtoMember(25)]
        [DataMember(Name = "SumWithNDS", Order = 25)]
        public double SumWithNDS { get; set; }

        /// <summary>
        /// Not initialized, so DocItems is null on a new instance until a list is assigned; check
        /// for null before iterating.
        /// </summary>
        [ProtoMember(26)]
        [DataMember(Name = "DocItems", Order = 26)]
        public List<DocItem> DocItems { get; set; }
    }
}

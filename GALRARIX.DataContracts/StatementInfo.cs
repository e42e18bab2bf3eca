/*
 * Carries one statement, with its header data and its lines in DocItems, between client and
 * service in two serialized forms. One is protobuf-net, which writes only the members marked
 * ProtoMember because of UseProtoMembersOnly; the other is the data contract serializer. Each
 * member's protobuf tag equals its DataMember Order. Protobuf reads data back by tag, so
 * renumbering or reusing a tag breaks data already written or sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Акт: the document with its lines; same dual (protobuf and data contract) layout as BillInfo.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "StatementInfo")]
    [DataContract(Name = "StatementInfo", Namespace = "http://contracts.example")]
    public class StatementInfo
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
        [DataMember(Name = "StatementDate", Order = 3)]
        public DateTime StatementDate { get; set; }

        /// <summary>
        /// Protobuf writes enums as their numeric values, so renumbering members of StatementStatus
        /// or StatementType changes what stored and sent statements mean.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = "StatementStatus", Order = 4)]
        public StatementStatus StatementStatus { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "StatementType", Order = 5)]
        public StatementType StatementType { get; set; }

        [ProtoMember(6)]
        [DataMember(Name = "DocumentBaseId", Order = 6)]
        public int DocumentBaseId { get; set; }

        [ProtoMember(7)]
        [DataMember(Name = "ContractorId", Order = 7)]
        public long ContractorId { get; set; }

        [ProtoMember(8)]
        [DataMember(Name = "ContractorName", Order = 8)]
        public string ContractorName { get; set; }

        /// <summary>
        /// The bill the statement was made from, if any.
        /// </summary>
        [ProtoMember(9)]
        [DataMember(Name = "BillId", Order = 9)]
        public int BillId { get; set; }

        [ProtoMember(10)]
        [DataMember(Name = "BillName", Order = 10)]
        public string BillName { get; set; }

        [ProtoMember(11)]
        [DataMember(Name = "ProjectId", Order = 11)]
        public int ProjectId { get; set; }

        [ProtoMember(12)]
        [DataMember(Name = "ProjectName", Order = 12)]
        public string ProjectName { get; set; }

        [ProtoMember(13)]
        [DataMember(Name = "ProjectNumber", Order = 13)]
        public string ProjectNumber { get; set; }

        /// <summary>
        /// DatePayment is not nullable, so an unset payment date holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        [ProtoMember(14)]
        [DataMember(Name = "DatePayment", Order = 14)]
        public DateTime DatePayment { get; set; }

        /// <summary>
        /// Invoice (счёт-фактура) data are kept only while this is set.
        /// </summary>
        [ProtoMember(15)]
        [DataMember(Name = "IsInvoice", Order = 15)]
        public bool IsInvoice { get; set; }

        [ProtoMember(16)]
        [DataMember(Name = "NumberInvoice", Order = 16)]
        public string NumberInvoice { get; set; }

        /// <summary>
        /// Nullable, so a statement can carry no invoice date at all.
        /// </summary>
        [ProtoMember(17)]
        [DataMember(Name = "DateInvoice", Order = 17)]
        public DateTime? DateInvoice { get; set; }

        [ProtoMember(18)]
        [DataMember(Name = "IsNds", Order = 18)]
        public bool IsNds { get; set; }

        [ProtoMember(19)]
        [DataMember(Name = "NdsMode", Order = 19)]
        public NdsMode NdsMode { get; set; }

        /// <summary>
        /// The three totals are plain doubles set by whoever fills the contract; nothing here
        /// computes them from DocItems or checks that they agree.
        /// </summary>
        [ProtoMember(20)]
        [DataMember(Name = "Sum", Order = 20)]
        public double Sum { get; set; }

        [ProtoMember(21)]
        [DataMember(Name = "SumNDS", Order = 21)]
        public double SumNDS { get; set; }

        [ProtoMember(22)]
        [DataMember(Name = "SumWithNDS", Order = 22)]
        public double SumWithNDS { get; set; }

        /// <summary>
        /// DocItems is not initialized here, so it is null on a new instance until a list is
        /// assigned; check for null before iterating.
        /// </summary>
        [ProtoMember(23)]
        [DataMember(Name = "DocItems", Order = 23)]
        public List<DocItem> DocItems { get; set; }
    }
}

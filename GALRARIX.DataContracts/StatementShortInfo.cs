/*
 * Carries the few statement fields a summary list needs (id, name, contractor, date, status and
 * the three totals) in the same protobuf and data contract form, with each tag equal to its
 * DataMember Order.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Short form of a statement for the last-documents summary; same shape as WaybillShortInfo.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "StatementShortInfo")]
    [DataContract(Name = "StatementShortInfo", Namespace = "http://contracts.example")]
    public class StatementShortInfo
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
        /// ContractorId is int here, while StatementInfo holds it as long, so filling one from the
        /// other needs a narrowing cast.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = "ContractorId", Order = 4)]
        public int ContractorId { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "StatementDate", Order = 5)]
        public DateTime StatementDate { get; set; }

        [ProtoMember(6)]
        [DataMember(Name = "Status", Order = 6)]
        public StatementStatus Status { get; set; }

        [ProtoMember(7)]
        [DataMember(Name = "Sum", Order = 7)]
        public double Sum { get; set; }

        /// <summary>
        /// The data member names here are SumNds and SumWithNds, cased differently from SumNDS and
        /// SumWithNDS in StatementInfo.
        /// </summary>
        [ProtoMember(8)]
        [DataMember(Name = "SumNds", Order = 8)]
        public double SumNds { get; set; }

        [ProtoMember(9)]
        [DataMember(Name = "SumWithNds", Order = 9)]
        public double SumWithNds { get; set; }
    }
}

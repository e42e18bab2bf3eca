using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// One line (good or service) of a bill, statement or waybill.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "DocItem")]
    [DataContract(Name = "DocItem", Namespace = "http://contracts.example")]
    public class DocItem
    {
        /// <summary>
        /// Server id of the line; 0 for a line not saved yet.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        /// <summary>
        /// Client-side id that tells apart lines not yet saved on the server.
        /// </summary>
        [ProtoMember(2)]
        [DataMember(Name = "LocalId", Order = 2)]
        public int LocalId { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "ParentDocumentId", Order = 3)]
        public int ParentDocumentId { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "ParentDocumentType", Order = 4)]
        public DocType ParentDocumentType { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "Type", Order = 5)]
        public DocItemType Type { get; set; }

        [ProtoMember(6)]
        [DataMember(Name = "Name", Order = 6)]
        public string Name { get; set; }

        [ProtoMember(7)]
        [DataMember(Name = "UnitName", Order = 7)]
        public string UnitName { get; set; }

        [ProtoMember(8)]
        [DataMember(Name = "Count", Order = 8)]
        public double Count { get; set; }

        [ProtoMember(9)]
        [DataMember(Name = "Price", Order = 9)]
        public double Price { get; set; }

        [ProtoMember(10)]
        [DataMember(Name = "PriceWithNDS", Order = 10)]
        public double PriceWithNDS { get; set; }

        [ProtoMember(11)]
        [DataMember(Name = "NdsType", Order = 11)]
        public NdsType NdsType { get; set; }

        /// <summary>
        /// Set when the sums were typed in by hand and are not to be recalculated.
        /// </summary>
        [ProtoMember(12)]
        [DataMember(Name = "IsCustomSums", Order = 12)]
        public bool IsCustomSums { get; set; }

        [ProtoMember(13)]
        [DataMember(Name = "Sum", Order = 13)]
        public double Sum { get; set; }

        [ProtoMember(14)]
        [DataMember(Name = "SumNDS", Order = 14)]
        public double SumNDS { get; set; }

        [ProtoMember(15)]
        [DataMember(Name = "SumWithNDS", Order = 15)]
        public double SumWithNDS { get; set; }
    }
}

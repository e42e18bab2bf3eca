using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request for one contractor by id.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetContractorRequestContract")]
    [DataContract(Name = "GetContractorRequestContract", Namespace = "http://contracts.example")]
    public class GetContractorRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }
    }

    /// <summary>
    /// Request to delete one contractor by id.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "DeleteContractorRequestContract")]
    [DataContract(Name = "DeleteContractorRequestContract", Namespace = "http://contracts.example")]
    public class DeleteContractorRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }
    }

    /// <summary>
    /// Request for the sales to one contractor over a period.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetContractorSalesRequestContract")]
    [DataContract(Name = "GetContractorSalesRequestContract", Namespace = "http://contracts.example")]
    public class GetContractorSalesRequestContract
    {
        /// <summary>
        /// Contractor id.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        /// <summary>
        /// Period bounds as yyyy-MM-dd, both inclusive.
        /// </summary>
        [ProtoMember(2)]
        [DataMember(Name = "BeginDate", Order = 2)]
        public string BeginDate { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "EndDate", Order = 3)]
        public string EndDate { get; set; }
    }
}

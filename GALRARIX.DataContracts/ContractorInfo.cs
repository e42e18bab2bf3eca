/*
 * Holds a contractor's id and display name as a two-member record, serialized by protobuf with
 * tags 1 and 2 and by DataContract under fixed names and orders.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Контрагент.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "ContractorInfo")]
    [DataContract(Name = "ContractorInfo", Namespace = "http://contracts.example")]
    public class ContractorInfo
    {
        /// <summary>
        /// An int here, while BillInfo.ContractorId is a long.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "Name", Order = 2)]
        public string Name { get; set; }
    }
}

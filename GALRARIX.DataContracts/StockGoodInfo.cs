/*
 * Carries one catalogue good as an id and a name, in both protobuf and data contract form.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// One good of the stock catalogue.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "StockGoodInfo")]
    [DataContract(Name = "StockGoodInfo", Namespace = "http://contracts.example")]
    public class StockGoodInfo
    {
        /// <summary>
        /// Protobuf reads these fields back by tags 1 and 2, so they must keep those numbers.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "Name", Order = 2)]
        public string Name { get; set; }
    }
}

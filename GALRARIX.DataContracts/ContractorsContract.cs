/*
 * Carries a reply to a contractors request: the error fields first, then a hash, a total count and
 * the returned ContractorInfo items, readable by both protobuf-net and DataContractSerializer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    [DataContract(Name = "ContractorsContract", Namespace = "http://brinonex.org"), ProtoContract(UseProtoMembersOnly = true, Name = "ContractorsContract"), Serializable]
    public class ContractorsContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "Hash", Order = 3)]
        public string Hash { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "TotalCount", Order = 4)]
        public int TotalCount { get; set; }

        /// <summary>
        /// An empty Items list is written as no data in protobuf, so readers should treat a null
        /// Items as holding no records.
        /// </summary>
        [ProtoMember(5)]
        [DataMember(Name = "Items", Order = 6)]
        public List<ContractorInfo> Items { get; set; }
    }
}

/*
 * Returns a list of WaybillInfo items together with an error code, error description, a hash
 * string and a total count. Each member has the same position in DataMember Order and ProtoMember
 * tag, so both serializers see one layout.
 */
namespace GALRARIX.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using ProtoBuf;

    [Serializable]
    [DataContract(
        Name = "GetWaybillsContract",
        Namespace = "http://contracts.example")]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetWaybillsContract")]
    public class GetWaybillsContract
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

        /// <summary>
        /// Stored separately from Items; nothing here keeps it equal to Items.Count.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = "TotalCount", Order = 4)]
        public int TotalCount { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "Items", Order = 5)]
        public List<WaybillInfo> Items { get; set; }
    }
}

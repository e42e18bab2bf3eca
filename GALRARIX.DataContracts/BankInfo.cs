/*
 * Holds one bank as a plain serializable record. The protobuf tags and the DataContract names and
 * orders are fixed for each property, so renumbering or renaming any of them breaks data already
 * encoded with them.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// One entry of the banks dictionary.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "BankInfo")]
    [DataContract(Name = "BankInfo", Namespace = "http://contracts.example")]
    public class BankInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "Name", Order = 1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "FullName", Order = 2)]
        public string FullName { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "BIK", Order = 3)]
        public string BIK { get; set; }
    }
}

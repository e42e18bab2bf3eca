using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request for the banks dictionary.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "BanksRequestContract")]
    [DataContract(Name = "BanksRequestContract", Namespace = "http://contracts.example")]
    public class BanksRequestContract
    {
        /// <summary>
        /// MD5 of the shared secret and the device id.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Signature", Order = 1)]
        public string Signature { get; set; }
    }
}

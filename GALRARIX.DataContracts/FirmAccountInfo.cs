using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// The account's own firm, as the server describes it.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "FirmAccountInfo")]
    [DataContract(Name = "FirmAccountInfo", Namespace = "http://contracts.example")]
    public class FirmAccountInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "FirmId", Order = 1)]
        public int FirmId { get; set; }

        /// <summary>
        /// A firm can combine several taxation systems (e.g. USN with ENVD).
        /// </summary>
        [ProtoMember(2)]
        [DataMember(Name = "TaxetionSystem", Order = 2)]
        public List<TaxetionSystem> TaxetionSystem { get; set; }

        /// <summary>
        /// Whether the support chat is available to this account.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "ChatEnabled", Order = 3)]
        public bool ChatEnabled { get; set; }
    }
}

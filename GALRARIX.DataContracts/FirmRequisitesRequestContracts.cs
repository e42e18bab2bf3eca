using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request to save the firm requisites. Converted from FirmRequisitesInfo by property name,
    /// so its members carry the same names.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "SaveFirmRequisitesRequestContract")]
    [DataContract(Name = "SaveFirmRequisitesRequestContract", Namespace = "http://contracts.example")]
    public class SaveFirmRequisitesRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "FirmId", Order = 1)]
        public int FirmId { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "Phone", Order = 2)]
        public string Phone { get; set; }
    }

    /// <summary>
    /// Request to e-mail the firm requisites.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "ShareFirmRequisitesRequestContract")]
    [DataContract(Name = "ShareFirmRequisitesRequestContract", Namespace = "http://contracts.example")]
    public class ShareFirmRequisitesRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "FirmId", Order = 1)]
        public int FirmId { get; set; }

        /// <summary>
        /// E-mail addresses to send the requisites to.
        /// </summary>
        [ProtoMember(2)]
        [DataMember(Name = "Addresses", Order = 2)]
        public List<string> Addresses { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "Subject", Order = 3)]
        public string Subject { get; set; }
    }
}

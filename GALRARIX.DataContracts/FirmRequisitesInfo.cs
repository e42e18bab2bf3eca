using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Реквизиты фирмы. SaveFirmRequisitesRequestContract is converted from this class by
    /// property name (BasicTypesHelper.ConvertTo), so both keep the same member names.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "FirmRequisitesInfo")]
    [DataContract(Name = "FirmRequisitesInfo", Namespace = "http://contracts.example")]
    public class FirmRequisitesInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "FirmId", Order = 1)]
        public int FirmId { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "Phone", Order = 2)]
        public string Phone { get; set; }
    }
}

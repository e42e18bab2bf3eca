/*
 * Carries one firm identifier as a request message that both DataContractSerializer and
 * protobuf-net can serialize, under the same member number.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    [Serializable]
    [DataContract(Name = "GetFirmRequisitesRequestContract", Namespace = "http://brinonex.org")]
    [ProtoContract(Name = "GetFirmRequisitesRequestContract", UseProtoMembersOnly = true)]
    public class GetFirmRequisitesRequestContract
    {
        [DataMember(Name = "FirmId", Order = 1)]
        [ProtoMember(1)]
        public int FirmId { get; set; }
    }
}

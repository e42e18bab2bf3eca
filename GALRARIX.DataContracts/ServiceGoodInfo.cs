using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// One entry of the goods and services catalogue.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "ServiceGoodInfo")]
    [DataContract(Name = "ServiceGoodInfo", Namespace = "http://contracts.example")]
    public class ServiceGoodInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "Name", Order = 1)]
        public string Name { get; set; }
    }
}

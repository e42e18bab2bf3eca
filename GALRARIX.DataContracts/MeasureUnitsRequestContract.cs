using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request for the measure units dictionaries.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "MeasureUnitsRequestContract")]
    [DataContract(Name = "MeasureUnitsRequestContract", Namespace = "http://contracts.example")]
    public class MeasureUnitsRequestContract
    {
        /// <summary>
        /// MD5 of the shared secret and the device id.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Signature", Order = 1)]
        public string Signature { get; set; }
    }
}

/*
 * Holds one measure unit as a name plus a national symbol, with fixed protobuf tags and
 * DataContract names. It has no id, so entries can be told apart only by their strings.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// One entry of the measure units dictionary.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "MeasureUnitInfo")]
    [DataContract(Name = "MeasureUnitInfo", Namespace = "http://contracts.example")]
    public class MeasureUnitInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "Name", Order = 1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "NationalSymbol", Order = 2)]
        public string NationalSymbol { get; set; }
    }
}

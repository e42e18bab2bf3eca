/*
 * Describes a paged contractors request: a record offset and page size, a text filter, a hash and
 * a sort type given as a plain int.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Unlike the reply contracts, no Name or Namespace is set, so DataContractSerializer falls
    /// back to the class name and a namespace derived from the CLR namespace.
    /// </summary>
    [DataContract()]
    [ProtoContract(UseProtoMembersOnly = true, Name = "ContractorsRequestContract")]
    public class ContractorsRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "RecOffset", Order = 1)]
        public int RecOffset { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "RecOnPage", Order = 2)]
        public int RecOnPage { get; set; }
        
        [ProtoMember(3)]
        [DataMember(Name = "TextFilter", Order = 3)]
        public string TextFilter { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "Hash", Order = 4)]
        public string Hash { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "SortingType", Order = 5)]
        public int SortingType { get; set; }
    }
}

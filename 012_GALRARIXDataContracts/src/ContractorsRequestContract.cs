using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// With UseProtoMembersOnly set, protobuf-net writes only members that carry ProtoMember.
    /// </summary>
    [DataContract()]
    [ProtoContract(UseProtoMembersOnly = true, Name = "ContractorsRequestContract")]
    public class ContractorsRequestContract
    {
        /// <summary>
        /// This is a record offset, not a page number. For example, offset 40 with 20 on a page
        /// asks for the third page.
        /// </summary>
        public int RecOffset { get; set; }

        public int RecOnPage { get; set; }
        
        public string TextFilter { get; set; }

        /// <summary>
        /// This is the Hash from an earlier ContractorsContract reply.
        /// </summary>
        public string Hash { get; set; }

        public int SortingType { get; set; }
    }
}

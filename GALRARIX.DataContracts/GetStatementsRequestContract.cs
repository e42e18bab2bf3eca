using System.Runtime.Serialization;
using ProtoBuf;
#if !WINDOWS_PHONE
namespace GALRARIX.DataContracts
{
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetStatementsRequestContract")]
    public class GetStatementsRequestContract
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
        [DataMember(Name = "StatementListStatus", Order = 4)]
        public int StatementListStatus { get; set; }
        [ProtoMember(5)]
        [DataMember(Name = "ContractorId", Order = 5)]
        public int? ContractorId { get; set; }
        [ProtoMember(6)]
        [DataMember(Name = "BeginDate", Order = 6)]
        public string BeginDate { get; set; }
        [ProtoMember(7)]
        [DataMember(Name = "EndDate", Order = 7)]
        public string EndDate { get; set; }
        [ProtoMember(8)]
        [DataMember(Name = "Hash", Order = 8)]
        public string Hash { get; set; }
    }
}
#endif

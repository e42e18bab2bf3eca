using System.Runtime.Serialization;
using ProtoBuf;
#if !WINDOWS_PHONE
namespace GALRARIX.DataContracts
{
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetStatementsRequestContract")]
    public class GetStatementsRequestContract
    {
        public int RecOffset { get; set; }
        public int RecOnPage { get; set; }
        public string TextFilter { get; set; }
        public int StatementListStatus { get; set; }
        public int? ContractorId { get; set; }
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
        public string Hash { get; set; }
    }
}
#endif

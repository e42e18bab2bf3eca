/*
 * An empty request message with no members, whose DataContract takes the default name and
 * namespace.
 */
namespace GALRARIX.DataContracts {
    using System.Runtime.Serialization;
    using ProtoBuf;

    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetAllBankStatementRequestContract")]
    public class GetAllBankStatementRequestContract {
        public GetAllBankStatementRequestContract() {
        }
    }
}

/*
 * Carries only Id and SettlementNumber, under protobuf tags 1 and 2 and DataContract orders 1 and
 * 2. Both are stored unchecked, so SettlementNumber stays null unless it is set.
 */
using System.Diagnostics;
using ProtoBuf;
using System.Runtime.Serialization;
namespace GALRARIX.DataContracts
{
    /// <summary>
    /// With no Name or Namespace given, DataContractSerializer takes the contract name from the
    /// class name and the namespace from the CLR namespace, so renaming either one changes the XML
    /// contract.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = @"RequestBankStatementForSettlementAccountRequestContract")]
    public class RequestBankStatementForSettlementAccountRequestContract : object
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _SettlementNumber;
        public RequestBankStatementForSettlementAccountRequestContract()
        {
        }
        
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }
        
        [ProtoMember(2)]
        [DataMember(Name = "SettlementNumber", Order = 2)]
        public string SettlementNumber
        {
            get { return this._SettlementNumber; }
            set { this._SettlementNumber = value; }
        }
    }
}

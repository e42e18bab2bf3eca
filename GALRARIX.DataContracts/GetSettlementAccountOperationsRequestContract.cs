/*
 * Holds the parameters of one request as a wire contract that protobuf-net and
 * DataContractSerializer both read, with each property at the same position in both formats. Every
 * property passes its value straight to a hidden backing field, so nothing here is checked,
 * trimmed or defaulted. Ints start at 0 and strings at null until set.
 */
using System.Diagnostics;
using ProtoBuf;
using System.Runtime.Serialization;
namespace GALRARIX.DataContracts
{
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = @"GetSettlementAccountOperationsRequestContract")]
    public class GetSettlementAccountOperationsRequestContract : object
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _SettlementNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _RecOffset;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _RecOnPage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _TextFilter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Hash;
        public GetSettlementAccountOperationsRequestContract()
        {
        }
        
        /// <summary>
        /// Tag and Order numbers are the wire identity shared with the other side, and renumbering
        /// or reusing one breaks exchange with peers built against the current layout.
        /// </summary>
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
        
        /// <summary>
        /// Any int is accepted here, including zero or negative values.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "RecOffset", Order = 3)]
        public int RecOffset
        {
            get { return this._RecOffset; }
            set { this._RecOffset = value; }
        }
        
        [ProtoMember(4)]
        [DataMember(Name = "RecOnPage", Order = 4)]
        public int RecOnPage
        {
            get { return this._RecOnPage; }
            set { this._RecOnPage = value; }
        }
        
        [ProtoMember(5)]
        [DataMember(Name = "TextFilter", Order = 5)]
        public string TextFilter
        {
            get { return this._TextFilter; }
            set { this._TextFilter = value; }
        }
        
        [ProtoMember(6)]
        [DataMember(Name = "Hash", Order = 6)]
        public string Hash
        {
            get { return this._Hash; }
            set { this._Hash = value; }
        }
    }
}

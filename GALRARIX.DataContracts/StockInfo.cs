/*
 * Holds one record's Id, Name, FirmId, StockTypeCode and IsMain flag as a contract that
 * protobuf-net, DataContractSerializer and runtime formatters that honour [Serializable] can all
 * carry. The properties only pass values through to hidden fields. Nothing here ties FirmId to any
 * other record or limits how many records are marked IsMain.
 */
using System;
using System.Diagnostics;
using ProtoBuf;
using System.Runtime.Serialization;
namespace GALRARIX.DataContracts
{
    /// <summary>
    /// [Serializable] makes runtime formatters copy the private backing fields directly, so
    /// renaming a field changes that format even when the property names stay the same.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = @"StockInfo")]
    [DataContract(Name = @"StockInfo", Namespace = "http://ledger.example")]
    public class StockInfo : object
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _FirmId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StockType _StockTypeCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsMain;
        public StockInfo()
        {
        }
        
        [ProtoMember(1)]
        [DataMember(Name = @"Id", Order = 1)]
        public int Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }
        
        [ProtoMember(2)]
        [DataMember(Name = @"Name", Order = 2)]
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
        
        [ProtoMember(3)]
        [DataMember(Name = @"FirmId", Order = 3)]
        public int FirmId
        {
            get { return this._FirmId; }
            set { this._FirmId = value; }
        }
        
        /// <summary>
        /// An unassigned StockTypeCode holds the enum's zero value, and that value is sent whether
        /// or not StockType names a member for it.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = @"StockTypeCode", Order = 4)]
        public StockType StockTypeCode
        {
            get { return this._StockTypeCode; }
            set { this._StockTypeCode = value; }
        }
        
        [ProtoMember(5)]
        [DataMember(Name = @"IsMain", Order = 5)]
        public bool IsMain
        {
            get { return this._IsMain; }
            set { this._IsMain = value; }
        }
    }
}

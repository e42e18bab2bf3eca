/*
 * Summarizes one waybill for transfer: identifiers, contractor, date, status and three money
 * totals. They go out under protobuf-net tags 1 to 9, in the same DataContract order, and through
 * [Serializable] field copying. The class keeps no link between its values, so ContractorName is
 * not derived from ContractorId and the totals are stored exactly as given.
 */
using System;
using System.Diagnostics;
using ProtoBuf;
using System.Runtime.Serialization;
namespace GALRARIX.DataContracts
{
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = @"WaybillShortInfo")]
    [DataContract(Name = @"WaybillShortInfo", Namespace = "http://ledger.example")]
    public class WaybillShortInfo : object
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ContractorName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ContractorId;
        /// <summary>
        /// DateTime is a value type, so a waybill whose date was never set carries
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _WaybillDate;
        /// <summary>
        /// A new instance starts with Status at the WaybillStatus zero value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private WaybillStatus _Status;
        /// <summary>
        /// Sum, SumNds and SumWithNds are independent doubles, and nothing checks that SumWithNds
        /// equals Sum plus SumNds, so code that changes one has to update the others itself if they
        /// should agree. Because these are binary floating-point values, exact equality checks can
        /// fail. For example, 0.1 + 0.2 gives 0.30000000000000004, so compare totals within a
        /// tolerance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _Sum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _SumNds;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _SumWithNds;
        public WaybillShortInfo()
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
        [DataMember(Name = @"ContractorName", Order = 3)]
        public string ContractorName
        {
            get { return this._ContractorName; }
            set { this._ContractorName = value; }
        }
        
        [ProtoMember(4)]
        [DataMember(Name = @"ContractorId", Order = 4)]
        public int ContractorId
        {
            get { return this._ContractorId; }
            set { this._ContractorId = value; }
        }
        
        [ProtoMember(5)]
        [DataMember(Name = @"WaybillDate", Order = 5)]
        public System.DateTime WaybillDate
        {
            get { return this._WaybillDate; }
            set { this._WaybillDate = value; }
        }
        
        [ProtoMember(6)]
        [DataMember(Name = @"Status", Order = 6)]
        public WaybillStatus Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }
        
        [ProtoMember(7)]
        [DataMember(Name = @"Sum", Order = 7)]
        public double Sum
        {
            get { return this._Sum; }
            set { this._Sum = value; }
        }
        
        [ProtoMember(8)]
        [DataMember(Name = @"SumNds", Order = 8)]
        public double SumNds
        {
            get { return this._SumNds; }
            set { this._SumNds = value; }
        }
        
        /// <summary>
        /// Tag 9 and Order 9 are the last slots in use, so a new field should take the next free
        /// number rather than reuse one of these.
        /// </summary>
        [ProtoMember(9)]
        [DataMember(Name = @"SumWithNds", Order = 9)]
        public double SumWithNds
        {
            get { return this._SumWithNds; }
            set { this._SumWithNds = value; }
        }
    }
}

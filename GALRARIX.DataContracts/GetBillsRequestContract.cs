/*
 * Holds the parameters of a bill request as nine fields behind get/set properties, with no
 * validation, defaults or conversion of its own. RecOffset, RecOnPage, a text filter, a payment
 * status, optional contractor and project ids, begin and end dates held as strings, and a hash all
 * pass through unchanged to the code that reads the request.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using ProtoBuf;
using GALRARIX.DataContracts;

namespace GALRARIX.DataContracts
{   
    /// <summary>
    /// With no Name set, DataContract takes the class name and a namespace derived from the CLR
    /// namespace. The explicit DataMember names keep the wire names fixed even if a property is
    /// renamed.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetBillsRequestContract")]
    public class GetBillsRequestContract
    {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int recOffset; 
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int recOnPage;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string textFilter;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int paymentStatus;
            /// <summary>
            /// Nullable, so a missing contractor or project id stays distinct from 0, and
            /// protobuf-net leaves a null value out of its output.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int? contractorID;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int? projectID;
            /// <summary>
            /// The dates are plain strings, so this class never checks their format, and sender and
            /// reader must agree on it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string beginDate;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string endDate;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            string hash;

        public GetBillsRequestContract()
        {
        }

        /// <summary>
        /// Protobuf tags 1 to 9 follow the DataMember Order values, and existing tags must not be
        /// renumbered or reused.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "RecOffset", Order = 1)]
        public int RecOffset { get => this.recOffset; set => this.recOffset = value; }
        [ProtoMember(2)]
        [DataMember(Name = "RecOnPage", Order = 2)]
        public int RecOnPage { get => this.recOnPage; set => this.recOnPage = value; }
        [ProtoMember(3)]
        [DataMember(Name = "TextFilter", Order = 3)]
        public string TextFilter { get => this.textFilter; set => this.textFilter = value; }
        [ProtoMember(4)]
        [DataMember(Name = "PaymentStatus", Order = 4)]
        public int PaymentStatus { get => this.paymentStatus; set => this.paymentStatus = value; }
        [ProtoMember(5)]
        [DataMember(Name = "ContractorId", Order = 5)]
        public int? ContractorId { get => this.contractorID; set => this.contractorID = value; }
        [ProtoMember(6)]
        [DataMember(Name = "ProjectId", Order = 6)]
        public int? ProjectId { get => this.projectID; set => this.projectID = value; }
        [ProtoMember(7)]
        [DataMember(Name = "BeginDate", Order = 7)]
        public string BeginDate { get => this.beginDate; set => this.beginDate = value; }
        [ProtoMember(8)]
        [DataMember(Name = "EndDate", Order = 8)]
        public string EndDate { get => this.endDate; set => this.endDate = value; }
        [ProtoMember(9)]
        [DataMember(Name = "Hash", Order = 9)]
        public string Hash { get => this.hash; set => this.hash = value; }
    }
}

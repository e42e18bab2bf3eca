/*
 * Holds an error code and description, a hash, a total count and a list of OperationInfo items as
 * a plain data object, which protobuf-net and DataContractSerializer both read and write through
 * the five public properties, with the same numbering in each.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Serializable lets field-based serializers save the private fields directly, while
    /// UseProtoMembersOnly keeps protobuf-net to members marked ProtoMember, so the backing fields
    /// are skipped there.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetSettlementAccountOperationsContract")]
    [DataContract(Namespace = "http://accounting-service.example", Name ="GetSettlementAccountOperationsContract")]
    public class GetSettlementAccountOperationsContract
    {
        /// <summary>
        /// Hiding each backing field in the debugger leaves only the matching property visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int errorCode_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string errorDescription_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string hash_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int totalCount_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<OperationInfo> items_;

        /// <summary>
        /// Tag and Order values fix the wire layout, so renumbering one breaks reading data written
        /// earlier.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode
        {
            get { return this.errorCode_; }
            set { this.errorCode_ = value; }
        }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription
        {
            get { return this.errorDescription_; }
            set { this.errorDescription_ = value; }
        }

        [ProtoMember(3)]
        [DataMember(Name = "Hash", Order = 3)]
        public string Hash
        {
            get { return this.hash_; }
            set { this.hash_ = value; }
        }

        [ProtoMember(4)]
        [DataMember(Name = "TotalCount", Order = 4)]
        public int TotalCount
        {
            get { return this.totalCount_; }
            set { this.totalCount_ = value; }
        }

        /// <summary>
        /// No constructor creates the list, so Items stays null until assigned.
        /// </summary>
        [ProtoMember(5)]
        [DataMember(Name = "Items", Order = 5)] 
        public List<OperationInfo> Items
        {
            get { return this.items_; }
            set { this.items_ = value; }
        }

    }
}

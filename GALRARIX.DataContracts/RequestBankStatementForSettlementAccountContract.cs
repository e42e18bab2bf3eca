/*
 * Carries the server's answer to a bank statement request for one settlement account. The error
 * pair comes in tags 1 and 2, followed by the request state, a status message and an estimate.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Reply to RequestBankStatementForSettlementAccountRequestContract.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "RequestBankStatementForSettlementAccountContract")]
    [DataContract(Name = "RequestBankStatementForSettlementAccountContract", Namespace = "http://contracts.example")]
    public class RequestBankStatementForSettlementAccountContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Uses the same BankStatementRequestStatus enum as SettlementAccountInfoWithBalance, so a
        /// value from this reply can be compared with that list entry or stored on it directly.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "BankStatementRequestStatus", Order = 3)]
        public BankStatementRequestStatus BankStatementRequestStatus { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "RequestStatusMessage", Order = 4)]
        public string RequestStatusMessage { get; set; }

        /// <summary>
        /// The bank's estimate of when the statement will be ready.
        /// </summary>
        [ProtoMember(5)]
        [DataMember(Name = "BankStatementEstimate", Order = 5)]
        public int BankStatementEstimate { get; set; }
    }
}

/*
 * Describes the firm's settlement accounts in two shapes. SettlementAccountInfo is the full
 * record: it matches SaveSettlementAccountRequestContract in tags 1 to 5 and adds IsDeleted.
 * SettlementAccountInfoWithBalance pairs an account Id with the state of its bank statement
 * request.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Расчётный счёт of the firm.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "SettlementAccountInfo")]
    [DataContract(Name = "SettlementAccountInfo", Namespace = "http://contracts.example")]
    public class SettlementAccountInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "FirmId", Order = 2)]
        public int FirmId { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "BankId", Order = 3)]
        public int BankId { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "SettlementNumber", Order = 4)]
        public string SettlementNumber { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "IsPrimary", Order = 5)]
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Has no counterpart in SaveSettlementAccountRequestContract, so it cannot be sent through
        /// that request.
        /// </summary>
        [ProtoMember(6)]
        [DataMember(Name = "IsDeleted", Order = 6)]
        public bool IsDeleted { get; set; }
    }

    /// <summary>
    /// A settlement account in the list with balances, with the state of its bank statement request.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "SettlementAccountInfoWithBalance")]
    [DataContract(Name = "SettlementAccountInfoWithBalance", Namespace = "http://contracts.example")]
    public class SettlementAccountInfoWithBalance
    {
        /// <summary>
        /// Links this entry to SettlementAccountInfo.Id; no other account details are held here.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        /// <summary>
        /// Same enum as in RequestBankStatementForSettlementAccountContract, so the state from that
        /// reply can be stored here as it is.
        /// </summary>
        [ProtoMember(2)]
        [DataMember(Name = "BankStatementRequestStatus", Order = 2)]
        public BankStatementRequestStatus BankStatementRequestStatus { get; set; }
    }
}

/*
 * Sends a settlement account to the server for saving. It has the first five members of
 * SettlementAccountInfo with the same tags, names and orders, but no IsDeleted.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request to create or change a settlement account.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "SaveSettlementAccountRequestContract")]
    [DataContract(Name = "SaveSettlementAccountRequestContract", Namespace = "http://contracts.example")]
    public class SaveSettlementAccountRequestContract
    {
        /// <summary>
        /// 0 creates a new account.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "FirmId", Order = 2)]
        public int FirmId { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "BankId", Order = 3)]
        public int BankId { get; set; }

        /// <summary>
        /// A string, so the account number is sent exactly as typed, leading zeros included.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = "SettlementNumber", Order = 4)]
        public string SettlementNumber { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "IsPrimary", Order = 5)]
        public bool IsPrimary { get; set; }
    }
}

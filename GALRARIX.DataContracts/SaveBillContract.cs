using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Reply to SaveBillRequestContract; same layout as SaveStatementContract.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "SaveBillContract")]
    [DataContract(Name = "SaveBillContract", Namespace = "http://contracts.example")]
    public class SaveBillContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Id the server gave the saved bill.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "Id", Order = 3)]
        public int Id { get; set; }
    }
}

using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Reply to SaveWaybillRequestContract; same layout as SaveStatementContract.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "SaveWaybillContract")]
    [DataContract(Name = "SaveWaybillContract", Namespace = "http://contracts.example")]
    public class SaveWaybillContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Id the server gave the saved waybill.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "Id", Order = 3)]
        public int Id { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Reply to GetLastDocumentsInfoRequestContract: document counts and the latest documents.
    /// ErrorCode and ErrorDescription take tags 1 and 2, as in every reply.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetLastDocumentsInfoContract")]
    [DataContract(Name = "GetLastDocumentsInfoContract", Namespace = "http://contracts.example")]
    public class GetLastDocumentsInfoContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Counts are of all documents of each kind; the lists hold only the latest few.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "BillCount", Order = 3)]
        public int BillCount { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "StatementCount", Order = 4)]
        public int StatementCount { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "WaybillCount", Order = 5)]
        public int WaybillCount { get; set; }

        [ProtoMember(6)]
        [DataMember(Name = "LastBills", Order = 6)]
        public List<BillShortInfo> LastBills { get; set; }

        [ProtoMember(7)]
        [DataMember(Name = "LastStatements", Order = 7)]
        public List<StatementShortInfo> LastStatements { get; set; }

        [ProtoMember(8)]
        [DataMember(Name = "LastWaybills", Order = 8)]
        public List<WaybillShortInfo> LastWaybills { get; set; }
    }
}

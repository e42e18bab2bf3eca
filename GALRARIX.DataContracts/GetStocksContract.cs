using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request for one page of the firm's stocks.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetStocksRequestContract")]
    [DataContract(Name = "GetStocksRequestContract", Namespace = "http://contracts.example")]
    public class GetStocksRequestContract
    {
        /// <summary>
        /// Paging as in the other list requests: RecOffset records are skipped, RecOnPage are returned.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "RecOffset", Order = 1)]
        public int RecOffset { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "RecOnPage", Order = 2)]
        public int RecOnPage { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "TextFilter", Order = 3)]
        public string TextFilter { get; set; }

        /// <summary>
        /// Hash from the previous reply; null asks for all records.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = "Hash", Order = 4)]
        public string Hash { get; set; }
    }

    /// <summary>
    /// One page of the firm's stocks; same layout as the other list replies.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetStocksContract")]
    [DataContract(Name = "GetStocksContract", Namespace = "http://contracts.example")]
    public class GetStocksContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "Hash", Order = 3)]
        public string Hash { get; set; }

        /// <summary>
        /// Count of all matching records, not of this page.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = "TotalCount", Order = 4)]
        public int TotalCount { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "Items", Order = 5)]
        public List<StockInfo> Items { get; set; }
    }
}

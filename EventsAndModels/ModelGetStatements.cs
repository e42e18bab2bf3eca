/*
 * Protobuf message that carries a statement-list query's paging, text, status, contractor and date
 * filters together with the reply's items and page count.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Miretra.EventManager;
using GALRARIX.DataContracts;

namespace EventsAndModels
{
    /// <summary>
    /// ProtoMember numbers are wire tags, so renumbering one breaks compatibility with previously
    /// serialized data.
    /// </summary>
    [ProtoContract]
    public class ModelGetStatements
    {
        [ProtoMember(1)]
        public RequestHeader requestHeader;

        [ProtoMember(2)]
        public ResponseHeader responseHeader;

        [ProtoMember(3)]
        public int PageFrom;

        [ProtoMember(4)]
        public int PageTo;

        [ProtoMember(5)]
        public string TextFilter;

        [ProtoMember(6)]
        public StatementListStatus StatementListStatus;

        /// <summary>
        /// When null, this field is left out of the serialized message.
        /// </summary>
        [ProtoMember(7)]
        public int? ContractorId;

        [ProtoMember(8)]
        public DateTime BeginDate { get; set; }

        [ProtoMember(9)]
        public DateTime EndDate { get; set; }

        [ProtoMember(10)]
        public List<StatementInfo> Items;

        [ProtoMember(11)]
        public int TotalPages;
    }
}

/*
 * One protobuf message holds both a bill-list query (page range, text, payment status, optional
 * contractor and project, date range) and its reply (bill items and page count), framed by request
 * and response headers.
 */
using System;
using System.Collections.Generic;
using GALRARIX.ServiceFacade;
using GALRARIX.DataContracts;


namespace EventsAndModels
{
    [ProtoBuf.ProtoContract]
    public class ModelGetBills
    {

        /// <summary>
        /// The ProtoMember numbers are the wire identity, so changing or reusing one breaks
        /// already-serialized messages.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public RequestHeader requestHeader;
        [ProtoBuf.ProtoMember(2)]
        public ResponseHeader responseHeader;

        [ProtoBuf.ProtoMember(3)]
        public int PageFrom;
        [ProtoBuf.ProtoMember(4)]
        public int PageTo;
        [ProtoBuf.ProtoMember(5)]
        public string TextFilter;
        [ProtoBuf.ProtoMember(6)]
        public BillListStatus PaymentStatus;
        /// <summary>
        /// Nullable, so an absent id stays distinct from zero.
        /// </summary>
        [ProtoBuf.ProtoMember(7)]
        public int? ContractorId;
        [ProtoBuf.ProtoMember(8)]
        public int? ProjectId;
        [ProtoBuf.ProtoMember(9)]
        public DateTime BeginDate { get; set; }
        [ProtoBuf.ProtoMember(10)]
        public DateTime EndDate { get; set; }

        // Response ------
        [ProtoBuf.ProtoMember(11)]
        public List<BillInfo> Items;
        /// <summary>
        /// Sent back alongside Items so the caller can choose further PageFrom and PageTo values.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        public int TotalPages;
    }
}

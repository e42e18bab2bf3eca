/*
 * Protobuf-net envelope for a paged waybill query: the request fills page range, text, status,
 * optional contractor and date window, and the reply fills Items and TotalPages in the same
 * object.
 */
using System;
using System.Collections.Generic;
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelGetWaybills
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
		public WaybillListStatus WaybillStatus;

		[ProtoMember(7)]
		public int? ContractorId;

		[ProtoMember(8)]
		public DateTime BeginDate { get; set; }

		[ProtoMember(9)]
		public DateTime EndDate { get; set; }

		//response
		[ProtoMember(10)]
		public List<WaybillInfo> Items;

		[ProtoMember(11)]
		public int TotalPages;
	}
}

/*
 * Protobuf contract used by both EvGetGetStocks and EvPutGetStocks, combining paging and a text
 * filter with a StockInfo list and page count.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelGetStocks
	{
		/// <summary>
		/// Реквизиты запроса
		/// </summary>
		[ProtoMember(1)]
		public RequestHeader requestHeader;

		/// <summary>
		/// Реквизиты ответа
		/// </summary>
		[ProtoMember(2)]
		public ResponseHeader responseHeader;

		/// <summary>
		/// Unset int paging fields read as 0 after deserialization.
		/// </summary>
		[ProtoMember(3)]
		public int PageFrom;

		[ProtoMember(4)]
		public int PageTo;

		[ProtoMember(5)]
		public string TextFilter;

		[ProtoMember(6)]
		public List<StockInfo> Items;

		[ProtoMember(7)]
		public int TotalPages;
	}
}

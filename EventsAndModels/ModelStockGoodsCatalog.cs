/*
 * Protobuf contract used by both stock-goods-catalog events, combining paging and a text filter
 * with an item list and page count.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelStockGoodsCatalog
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

		[ProtoMember(3)]
		public int PageFrom;

		[ProtoMember(4)]
		public int PageTo;

		[ProtoMember(5)]
		public string TextFilter;

		/// <summary>
		/// Element type is StockGoodInfo, unlike the ServiceGoodInfo used by the goods and services
		/// catalogs.
		/// </summary>
		[ProtoMember(6)]
		public List<StockGoodInfo> Items;

		[ProtoMember(7)]
		public int TotalPages;
	}
}

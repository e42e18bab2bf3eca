/*
 * Protobuf contract used by both EvGetGoodsCatalog and EvPutGoodsCatalog, combining paging and a
 * text filter with an item list and page count.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelGoodsCatalog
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
		/// Uses ServiceGoodInfo, the same element type as ModelServicesCatalog.Items.
		/// </summary>
		[ProtoMember(6)]
		public List<ServiceGoodInfo> Items;

		[ProtoMember(7)]
		public int TotalPages;
	}
}

/*
 * Protobuf contract used by both EvGetSaveDocItem and EvPutSaveDocItem, naming a document by id
 * and DocType and carrying one item, sums and an item list.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelSaveDocItem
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
		public int DocId;

		[ProtoMember(4)]
		public DocType DocType;

		/// <summary>
		/// DocItem holds a single item, while Items at tag 9 holds a list of the same type.
		/// </summary>
		[ProtoMember(5)]
		public DocItem DocItem;

		[ProtoMember(6)]
		public double Sum;

		[ProtoMember(7)]
		public double SumWithNDS;

		[ProtoMember(8)]
		public double SumNDS;

		[ProtoMember(9)]
		public List<DocItem> Items;
	}
}

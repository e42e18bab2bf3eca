/*
 * Protobuf contract used by both delete-document-item events; besides the headers it carries ids,
 * a DocType, three sums and an item list.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelDeleteDocItem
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
		/// Protobuf matches fields by tag, not by name, so tags 3 to 9 must keep their numbers.
		/// </summary>
		[ProtoMember(3)]
		public int LocalId;

		[ProtoMember(4)]
		public int DocId;

		[ProtoMember(5)]
		public DocType DocType;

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

/*
 * Protobuf contract used by both EvGetDocumentSums and EvPutDocumentSums, carrying a document's
 * tax settings, three sums and its item list.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelDocumentSums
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

		[ProtoMember(5)]
		public bool NdsOn;

		[ProtoMember(6)]
		public NdsMode NdsMode;

		/// <summary>
		/// The sums are double, so values such as 0.1 are kept in binary floating point and may not
		/// be exact.
		/// </summary>
		[ProtoMember(7)]
		public double Sum;

		[ProtoMember(8)]
		public double SumWithNDS;

		[ProtoMember(9)]
		public double SumNDS;

		[ProtoMember(10)]
		public List<DocItem> Items;
	}
}

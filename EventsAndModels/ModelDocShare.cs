/*
 * Protobuf contract used by both EvGetDocShare and EvPutDocShare, naming a document by id and
 * DocType along with recipients, text and an AttachType.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelDocShare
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
		/// An empty Addresses list writes no tag 5 entries, so the receiving side may get null
		/// instead of an empty list.
		/// </summary>
		[ProtoMember(5)]
		public List<string> Addresses;

		[ProtoMember(6)]
		public string Subject;

		[ProtoMember(7)]
		public string Message;

		[ProtoMember(8)]
		public AttachType AttachType;
	}
}

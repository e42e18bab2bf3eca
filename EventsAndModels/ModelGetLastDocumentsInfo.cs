/*
 * Protobuf contract used by both last-documents-info events, wrapping a single
 * GetLastDocumentsInfoContract beside the request and response headers.
 */
namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelGetLastDocumentsInfo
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
		public GetLastDocumentsInfoContract LastDocumentsInfo;
	}
}

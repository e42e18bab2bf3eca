/*
 * Protobuf contract used by both EvGetCreateStatementDraft and EvPutCreateStatementDraft, holding
 * a StatementInfo and a BillId next to the request and response headers.
 */
namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelCreateStatementDraft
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
		public StatementInfo Statement;

		[ProtoMember(4)]
		public int BillId;
	}
}

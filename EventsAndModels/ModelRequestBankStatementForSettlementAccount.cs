/*
 * Protobuf contract used by both bank-statement-request events, naming an account by Id and
 * SettlementNumber and carrying a request status, message and estimate.
 */
namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelRequestBankStatementForSettlementAccount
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
		public int Id;

		[ProtoMember(4)]
		public string SettlementNumber;

		/// <summary>
		/// BankStatementRequestStatus and RequestStatusMessage are separate fields, so the message
		/// text is carried independently of the status value.
		/// </summary>
		[ProtoMember(5)]
		public BankStatementRequestStatus BankStatementRequestStatus;

		[ProtoMember(6)]
		public string RequestStatusMessage;

		[ProtoMember(7)]
		public int BankStatementEstimate;
	}
}

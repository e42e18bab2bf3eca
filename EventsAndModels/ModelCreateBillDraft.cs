namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	/// <summary>
	/// Shares tags 1 to 3 with ModelSaveBill but is a separate contract type.
	/// </summary>
	[ProtoContract]
	public class ModelCreateBillDraft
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
		public BillInfo Bill;
	}
}

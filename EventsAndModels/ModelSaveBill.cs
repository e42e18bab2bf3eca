namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	/// <summary>
	/// Tag numbers identify fields on the wire; renumbering breaks messages already exchanged.
	/// </summary>
	[ProtoContract]
	public class ModelSaveBill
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

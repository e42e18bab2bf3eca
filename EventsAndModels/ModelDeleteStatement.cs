namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	/// <summary>
	/// Besides the two headers, this contract holds only the statement Id.
	/// </summary>
	[ProtoContract]
	public class ModelDeleteStatement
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
	}
}

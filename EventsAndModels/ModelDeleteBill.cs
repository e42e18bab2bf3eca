namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelDeleteBill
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
		/// A zero Id is not written on the wire and reads back as zero.
		/// </summary>
		[ProtoMember(3)]
		public int Id;
	}
}

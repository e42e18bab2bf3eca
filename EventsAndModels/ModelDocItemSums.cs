namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	/// <summary>
	/// Protobuf contract used by both EvGetDocItemSums and EvPutDocItemSums, carrying price, count,
	/// tax settings and sums for one item.
	/// </summary>
	[ProtoContract]
	public class ModelDocItemSums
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
		/// Price, count and sums are double, so values such as 0.1 are kept in binary floating
		/// point and may not be exact.
		/// </summary>
		[ProtoMember(3)]
		public double Price;

		[ProtoMember(4)]
		public double PriceWithNDS;

		[ProtoMember(5)]
		public double Count;

		[ProtoMember(6)]
		public NdsType NdsType;

		[ProtoMember(7)]
		public bool NdsOn;

		[ProtoMember(8)]
		public NdsMode NdsMode;

		[ProtoMember(9)]
		public bool IsCustomSums;

		[ProtoMember(10)]
		public double Sum;

		[ProtoMember(11)]
		public double SumWithNDS;

		[ProtoMember(12)]
		public double SumNDS;
	}
}

/*
 * Protobuf contract shared by EvGetSetBillStatus and EvPutSetBillStatus, pairing a document id
 * with a BillPaymentStatus beside the headers.
 */
namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelSetBillStatus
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
		public BillPaymentStatus PaymentStatus;
	}
}

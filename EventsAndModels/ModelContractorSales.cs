/*
 * Protobuf contract used as the payload of both EvGetContractorSales and EvPutContractorSales, so
 * one type travels in each direction.
 */
namespace EventsAndModels
{
	using System;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelContractorSales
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
		/// Tag numbers define the wire format, so renumbering breaks exchange with messages already
		/// serialized.
		/// </summary>
		[ProtoMember(3)]
		public int ContractorId;

		[ProtoMember(4)]
		public DateTime BeginDate;

		[ProtoMember(5)]
		public DateTime EndDate;

		[ProtoMember(6)]
		public ContractorSales ContractorSales;
	}
}

/*
 * Protobuf contract used by both settlement-account-operations events, combining an account id and
 * number, paging and a text filter with an OperationInfo list and page count.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;
    
	[ProtoContract]
    public class ModelGetSettlementAccountOperations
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
		/// PageFrom, PageTo and TotalPages are plain ints, which read as 0 when the sender leaves
		/// them unset.
		/// </summary>
		[ProtoMember(5)]
		public int PageFrom;

		[ProtoMember(6)]
		public int PageTo;

		[ProtoMember(7)]
		public string TextFilter;

		[ProtoMember(8)]
		public List<OperationInfo> Items;

		[ProtoMember(9)]
		public int TotalPages;
    }
}

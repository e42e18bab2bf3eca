/*
 * Protobuf contract used by both settlement-accounts-with-balance events, carrying a list of
 * accounts with balance and a page count.
 */
namespace EventsAndModels
{
	using System.Collections.Generic;
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelGetSettlementAccountsWithBalance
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
		/// An empty Items list writes no tag 3 entries, so a receiver may see null here.
		/// </summary>
		[ProtoMember(3)]
		public List<SettlementAccountInfoWithBalance> Items;

		[ProtoMember(4)]
		public int TotalPages;
	}
}

/*
 * Protobuf contract holding page bounds, a text filter, a list of BankInfo items and a total page
 * count beside both headers; EvGetGetBanks and EvPutGetBanks carry it.
 */
using System.Collections.Generic;
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelBanksList
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public int PageFrom;
		[ProtoMember(4)]
		public int PageTo;
		[ProtoMember(5)]
		public string TextFilter;
		[ProtoMember(6)]
		public List<BankInfo> Items;
		[ProtoMember(7)]
		public int TotalPages;
	}
}

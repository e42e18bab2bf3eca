/*
 * Protobuf contract with page bounds, a SettlementAccountInfo list and a total page count; it has
 * no text filter, so its list and page count sit at tags 5 and 6.
 */
using System.Collections.Generic;
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelGetSettlementAccounts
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
		public List<SettlementAccountInfo> Items;
		[ProtoMember(6)]
		public int TotalPages;
	}
}

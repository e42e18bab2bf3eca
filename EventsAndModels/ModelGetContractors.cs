/*
 * Protobuf contract holding a text filter, a ContractorSortingType, page bounds, a ContractorInfo
 * list and a total page count beside both headers; unlike the bank list, the filter takes tag 3
 * and the page bounds tags 5 and 6.
 */
using System.Collections.Generic;
using ProtoBuf;
using GALRARIX.DataContracts;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelGetContractors
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public string TextFilter;
		[ProtoMember(4)]
		public ContractorSortingType Sorting;
		[ProtoMember(5)]
		public int PageFrom;
		[ProtoMember(6)]
		public int PageTo;
		[ProtoMember(7)]
		public List<ContractorInfo> Items;
		[ProtoMember(8)]
		public int TotalPages;
	}
}

/*
 * Protobuf contract with page bounds, a text filter, a ProjectInfo list and a total page count,
 * laid out tag for tag like ModelBanksList so only the item type differs.
 */
using System.Collections.Generic;
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelGetProjectsList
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
		public List<ProjectInfo> Items;
		[ProtoMember(7)]
		public int TotalPages;
	}
}

/*
 * Protobuf contract with an integer Id and a BillInfo at tags 3 and 4, beside both headers.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelGetBill
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public int Id;
		[ProtoMember(4)]
		public BillInfo Bill;
	}
}

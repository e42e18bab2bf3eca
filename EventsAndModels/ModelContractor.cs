/*
 * Protobuf contract pairing an integer Id with a ContractorInfo under tags 3 and 4, next to both
 * headers.
 */
using ProtoBuf;
using GALRARIX.DataContracts;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelContractor
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public int Id;
		[ProtoMember(4)]
		public ContractorInfo Contractor;
	}
}

/*
 * Protobuf contract holding only the two headers and an integer Id at tag 3.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelContractorDelete
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public int Id;
	}
}

/*
 * Protobuf contract with the two headers and an integer RequestStatus at tag 3; it is listed under
 * tag 57 in ModelJustForProtoGenerating.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelGetAllBankStatement
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public int RequestStatus;
	}
}

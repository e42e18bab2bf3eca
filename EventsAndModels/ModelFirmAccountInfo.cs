/*
 * Protobuf contract wrapping one FirmAccountInfo at tag 3 beside the request and response headers.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelFirmAccountInfo
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public FirmAccountInfo FirmAccountInfo;
	}
}

/*
 * Protobuf contract made of just the request and response headers, with no payload fields.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelDemoAuthenticate
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
	}
}

/*
 * Protobuf contract with both header types plus UserName, Password and AccessToken strings at tags
 * 3 to 5, carried by EvGetAuthenticate and EvPutAuthenticate.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelAuthenticate
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public string UserName;
		[ProtoMember(4)]
		public string Password;
		[ProtoMember(5)]
		public string AccessToken;
	}
}

/*
 * Protobuf contract wrapping a UserInfo and a list of UserRightInfo entries at tags 3 and 4,
 * beside both headers.
 */
using System.Collections.Generic;
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelUserInfo
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public UserInfo UserInfo;
		[ProtoMember(4)]
		public List<UserRightInfo> UserRights;
	}
}

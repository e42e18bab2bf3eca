/*
 * Protobuf contract holding a configuration date, an API version string, three integer values for
 * items per page, pages to load and token expiration, a demo-mode flag and the last login name, at
 * tags 3 to 9.
 */
using System;
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelGetSettings
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public DateTime ConfigDate;
		[ProtoMember(4)]
		public string APIVersion;
		[ProtoMember(5)]
		public int ItemsOnPage;
		[ProtoMember(6)]
		public int MaxPagesLoad;
		[ProtoMember(7)]
		public int RefreshTokenExpiration;
		[ProtoMember(8)]
		public bool IsDemoMode;
		[ProtoMember(9)]
		public string LastLoginName;
	}
}

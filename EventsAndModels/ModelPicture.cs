/*
 * Protobuf contract with Url and Path strings and a ForceLoad flag at tags 3 to 5, beside both
 * headers.
 */
using System.IO;
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelPicture
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public string Url;
		[ProtoMember(4)]
		public bool ForceLoad;
		[ProtoMember(5)]
		public string Path;
	}
}

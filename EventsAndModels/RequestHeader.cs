/*
 * Protobuf header embedded at tag 1 in every model here except ModelJustForProtoGenerating, with
 * an unsigned view id, a request id, cache and force-update flags and a Tag.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class RequestHeader
	{             
		[ProtoMember(1)]
		public uint viewID;  
		[ProtoMember(2)]
		public int requestID;
		[ProtoMember(3)]
		public bool fromCache;
		[ProtoMember(4)]
		public string Tag;
		[ProtoMember(5)]
		public bool forceUpdate;
	}
}

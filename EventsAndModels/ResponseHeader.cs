/*
 * Protobuf header embedded at tag 2 in the same models, holding two separate error code and
 * description pairs, one plain and one Server-prefixed, plus an exception message and a
 * DataChanged flag.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ResponseHeader
	{             
		[ProtoMember(1)]
		public int errorCode;  
		[ProtoMember(2)]
		public string errorDescription;
		[ProtoMember(3)]
		public string ExceptionMessage;
		[ProtoMember(4)]
		public bool DataChanged;
		[ProtoMember(5)]
		public int ServerErrorCode;
		[ProtoMember(6)]
		public string ServerErrorDescription;
	}
}

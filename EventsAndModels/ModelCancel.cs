/*
 * Protobuf contract with the two headers and a ViewAlive flag at tag 3; EvGetCancel and
 * EvPutCancel carry it.
 */
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelCancel
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public bool ViewAlive;
	}
}

/*
 * Protobuf contract with the two headers and one ContractorInfo at tag 3, carried by
 * EvGetContractorModify and EvPutContractorModify.
 */
using ProtoBuf;
using GALRARIX.DataContracts;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelContractorModify
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public ContractorInfo Contractor;
	}
}

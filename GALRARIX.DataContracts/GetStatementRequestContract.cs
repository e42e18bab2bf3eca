/*
 * Carries one integer Id naming the statement to fetch. It serializes through DataContract and, as
 * protobuf field 1, through protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
	[DataContract(Name = "GetStatementRequestContract")]
	[ProtoContract(UseProtoMembersOnly = true, Name = "GetStatementRequestContract")]
    public class GetStatementRequestContract
    {
		[DataMember]
		[ProtoMember(1)]
        public Int32 Id { get; set; }
    }
}

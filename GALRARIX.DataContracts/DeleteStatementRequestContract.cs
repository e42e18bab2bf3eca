/*
 * Carries one integer Id naming the statement to delete. Only the ProtoMember-tagged Id is
 * written, as protobuf field 1.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
	[DataContract(Name = "DeleteStatementRequestContract")]
	[ProtoContract(UseProtoMembersOnly = true, Name = "DeleteStatementRequestContract")]
    public class DeleteStatementRequestContract
    {
		[DataMember]
		[ProtoMember(1)]
        public Int32 Id { get; set; }
    }
}

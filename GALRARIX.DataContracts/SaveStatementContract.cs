/*
 * Holds an error code, its description and an Id. DataContract order and protobuf tags run 1 to 3
 * in the same sequence.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
	[Serializable]
	[DataContract(Name = "SaveStatementContract", Namespace = "http://contracts.example")]
	[ProtoContract(UseProtoMembersOnly = true, Name = "SaveStatementContract")]
    public class SaveStatementContract
    {
    	/// <summary>
    	/// Peers match fields by these tag numbers, so renumbering or reusing one breaks existing
    	/// senders and receivers.
    	/// </summary>
    	[DataMember(Order = 1, Name = "ErrorCode")]
		[ProtoMember(1)]
        public Int32 ErrorCode { get; set; }
    
    	[DataMember(Order = 2, Name = "ErrorDescription")]
		[ProtoMember(2)]
        public String ErrorDescription { get; set; }
    
    	[DataMember(Order = 3, Name = "Id")]
		[ProtoMember(3)]
        public Int32 Id { get; set; }
    }
}

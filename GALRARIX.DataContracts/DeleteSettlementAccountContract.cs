/*
 * Carries the result of deleting a settlement account as an error code and description, written by
 * protobuf-net through the numbered ProtoMember tags and by the data contract serializer through
 * the DataMember names.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
[System.SerializableAttribute()]
[ProtoContract(UseProtoMembersOnly = true, Name = "DeleteSettlementAccountContract")]
[DataContract(Name = "DeleteSettlementAccountContract", Namespace = "http://accounting.example")]

public class DeleteSettlementAccountContract {

	/// <summary>
	/// Each tag number equals its DataMember Order, so keep the two in step when changing either.
	/// </summary>
	[ProtoMember(1)]
	[DataMember(Name="ErrorCode", Order=1)]
    public int ErrorCode {
        get;
        set;
    }
    
    [ProtoMember(2)]
    [DataMember(Name="ErrorDescription", Order=2)]
    public string ErrorDescription {
        get;
        set;
    }
}
}

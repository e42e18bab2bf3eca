/*
 * Returns a page of project information with an error code and description, a hash and a total
 * count, for both protobuf-net and the data contract serializer, with each ProtoMember tag equal
 * to its DataMember order.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using System.Collections.Generic;

namespace GALRARIX.DataContracts
{
	[System.SerializableAttribute()]
	[ProtoContract (UseProtoMembersOnly=true, Name="GetProjectsListContract")]
	[DataContract(Name = "GetProjectsListContract", Namespace = "http://accounting.example")]
	
	public class GetProjectsListContract {

		[ProtoMember (1)]
		[DataMember(Name = "ErrorCode", Order = 1)]
		public int ErrorCode {
			get;
		set;
	}
	
	[ProtoMember (2)]
	[DataMember(Name = "ErrorDescription", Order = 2)]
	public string ErrorDescription {
		get;
		set;
	}
	
	[ProtoMember (3)]
	[DataMember(Name = "Hash", Order = 3)]
	public string Hash {
		get;
		set ;
	}
	
	[ProtoMember (4)]
	[DataMember(Name = "TotalCount", Order = 4)]
	public int TotalCount {
		get;
		set;
	}
	
	/// <summary>
	/// Has no initializer, so Items is null until assigned; readers should handle null as well as
	/// an empty list.
	/// </summary>
	[ProtoMember (5)]
	[DataMember(Name = "Items", Order = 5)]
	public List<ProjectInfo> Items {
		get;
		set ;
	}
}
}

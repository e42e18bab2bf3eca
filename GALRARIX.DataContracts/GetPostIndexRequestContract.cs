/*
 * Defines three serializable message shapes. Two are identical records of a code, a formal name
 * and a full name, one for cities and one for streets. The third is a request carrying a code plus
 * house and building details. Each can be read by both DataContractSerializer and protobuf-net,
 * and because UseProtoMembersOnly is set, only members tagged with ProtoMember travel in protobuf
 * form.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
namespace GALRARIX.DataContracts
{
    [Serializable]
    [DataContract(Name = "CityInfo", Namespace = "http://brinonex.org")]
    [ProtoContract(Name = "CityInfo", UseProtoMembersOnly = true)]
    public class CityInfo
    {
		[DataMember(Name = "Code", Order = 1)]
		[ProtoMember(1)]
		public string Code
		{
			get;
			set;
		}
		[DataMember(Name = "FormalName", Order = 2)]
		[ProtoMember(2)]
		public string FormalName
		{
			get;
			set;
		}
		[DataMember(Name = "FullName", Order = 3)]
		[ProtoMember(3)]
		public string FullName
		{
			get;
			set;
		}
    }
    /// <summary>
    /// Has the same three-field layout and tag numbers as CityInfo but a separate contract name, so
    /// the two are distinct types on the wire.
    /// </summary>
    [Serializable]
    [DataContract(Name = "StreetInfo", Namespace = "http://brinonex.org")]
    [ProtoContract(Name = "StreetInfo", UseProtoMembersOnly = true)]
    public class StreetInfo
    {
		[DataMember(Name = "Code", Order = 1)]
		[ProtoMember(1)]
		public string Code
		{
			get;
			set;
		}
		[DataMember(Name = "FormalName", Order = 2)]
		[ProtoMember(2)]
		public string FormalName
		{
			get;
			set;
		}
		[DataMember(Name = "FullName", Order = 3)]
		[ProtoMember(3)]
		public string FullName
		{
			get;
			set;
		}
    }
    [Serializable]
    [DataContract(Name = "GetPostIndexRequestContract", Namespace = "http://brinonex.org")]
    [ProtoContract(Name = "GetPostIndexRequestContract", UseProtoMembersOnly = true)]
    public class GetPostIndexRequestContract
    {
        /// <summary>
        /// Tag numbers 1 to 4 match the DataMember Order values, and changing either one breaks
        /// compatibility with peers already using them.
        /// </summary>
        [DataMember(Name = "Code", Order = 1)]
        [ProtoMember(1)]
        public string Code { get; set; }

        [DataMember(Name = "House", Order = 2)]
        [ProtoMember(2)]
        public string House { get; set; }

        [DataMember(Name = "Building", Order = 3)]
        [ProtoMember(3)]
        public string Building { get; set; }

        [DataMember(Name = "BuildingName", Order = 4)]
        [ProtoMember(4)]
        public BuildingName BuildingName { get; set; }
    }
}

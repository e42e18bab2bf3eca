/*
 * Holds one settlement account operation as an id and a display name. It is serialized by protobuf
 * and DataContract with fixed tags and member orders, and these must not be renumbered.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// One operation of a settlement account.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "OperationInfo")]
    [DataContract(Name = "OperationInfo", Namespace = "http://contracts.example")]
    public class OperationInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "OperationName", Order = 2)]
        public string OperationName { get; set; }
    }
}

/*
 * Carries only the signed-in user's name, as protobuf tag 1 and data member UserName; any added
 * field needs a new tag, not a reused one.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "UserInfo")]
    [DataContract(Name = "UserInfo", Namespace = "http://contracts.example")]
    public class UserInfo
    {
        [ProtoMember(1)]
        [DataMember(Name = "UserName", Order = 1)]
        public string UserName { get; set; }
    }
}

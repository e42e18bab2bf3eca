/*
 * Holds contracts for a user-information call and a firm-account request, in the same dual
 * DataContract and protobuf-net shape as the contractor messages. The two request classes have no
 * members and serialize as empty messages. The user result pairs the ErrorCode/ErrorDescription
 * fields with a UserInfo and a list of UserRightInfo entries. Each entry is an AccessRule int with
 * an AccessName string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using ProtoBuf;

#pragma warning disable 1591

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// With no members, its protobuf form is zero bytes and its XML form is an element with no
    /// children. Its name and namespace come from the CLR type, because the DataContract sets
    /// neither.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "UserInfoRequestContract")]
    public class UserInfoRequestContract
    {
    }

    /// <summary>
    /// Nothing here constrains AccessRule or AccessName or links one to the other; both travel as
    /// plain values at tags 1 and 2.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "UserRightInfo")]
    [DataContract(Name = "UserRightInfo", Namespace = "http://brinonex.org")]
    public class UserRightInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _AccessRule;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _AccessName;

        [ProtoMember(1)]
        [DataMember(Name = "AccessRule", Order = 1)]
        public int AccessRule
        {
            get { return _AccessRule; }
            set { _AccessRule = value; }
        }

        [ProtoMember(2)]
        [DataMember(Name = "AccessName", Order = 2)]
        public string AccessName
        {
            get { return _AccessName; }
            set { _AccessName = value; }
        }
    }

    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "UserInfoContract")]
    [DataContract(Name = "UserInfoContract", Namespace = "http://brinonex.org")]
    public class UserInfoContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ErrorCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ErrorDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UserInfo _UserInfo;

        /// <summary>
        /// Stays null unless assigned. Because protobuf-net writes nothing for an empty list, a
        /// reader can receive null where the sender had an empty list, so it should be checked
        /// before use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<UserRightInfo> _UserRights;

        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode
        {
            get { return _ErrorCode; }
            set { _ErrorCode = value; }
        }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription
        {
            get { return _ErrorDescription; }
            set { _ErrorDescription = value; }
        }

        [ProtoMember(3)]
        [DataMember(Name = "UserInfo", Order = 3)]
        public UserInfo UserInfo
        {
            get { return _UserInfo; }
            set { _UserInfo = value; }
        }

        [ProtoMember(4)]
        [DataMember(Name = "UserRights", Order = 4)]
        public List<UserRightInfo> UserRights
        {
            get { return _UserRights; }
            set { _UserRights = value; }
        }
    }

    /// <summary>
    /// Another memberless request that, like UserInfoRequestContract, takes its XML name and
    /// namespace from the CLR type.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "FirmAccountInfoRequestContract")]
    public class FirmAccountInfoRequestContract
    {
    }
}

/*
 * Holds message classes for a contractor service and a settlement-account listing, shaped so that
 * both DataContractSerializer and protobuf-net can read and write them. The save request carries a
 * ContractorInfo in. The save, get and delete results carry ErrorCode and ErrorDescription back,
 * and the save and get results also return a ContractorInfo. Every property is a plain get/set
 * over a private field hidden from the debugger. The classes hold no logic, so the wire shape
 * rests entirely on the attribute tags, names and orders.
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
    /// Unlike the result classes, this request has no Serializable flag and a bare DataContract, so
    /// its XML name and namespace come from the CLR type name and namespace. Renaming or moving the
    /// class changes the XML form, while the protobuf name stays as written in ProtoContract.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "SaveContractorRequestContract")]
    public class SaveContractorRequestContract
    {
        /// <summary>
        /// Hidden from the debugger so watch windows show only the property. Neither serializer
        /// reads the field directly, because members are opted in through the attributes on the
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContractorInfo _ContractorInfo;

        /// <summary>
        /// Tag 1 is the protobuf key for this member, and changing it breaks messages exchanged
        /// with peers built against another number. The bare DataMember takes the property name and
        /// default ordering.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public ContractorInfo ContractorInfo
        {
            get { return _ContractorInfo; }
            set { _ContractorInfo = value; }
        }
    }

    /// <summary>
    /// Serializable also lets field-walking serializers handle the type; those read the private
    /// fields, not the attributes on the properties.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "SaveContractorContract")]
    [DataContract(Name = "SaveContractorContract", Namespace = "http://brinonex.org")]
    public class SaveContractorContract
    {
        /// <summary>
        /// An int, so it holds 0 whenever the sender never sets it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ErrorCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ErrorDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContractorInfo _ContractorInfo;

        /// <summary>
        /// Tags 1 to 3 pair with DataMember Order 1 to 3, so both formats keep the members in the
        /// same sequence. Keep the two numbers in step when adding a member.
        /// </summary>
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

        /// <summary>
        /// Stays null unless assigned, so a reader should check it before use.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "ContractorInfo", Order = 3)]
        public ContractorInfo ContractorInfo
        {
            get { return _ContractorInfo; }
            set { _ContractorInfo = value; }
        }
    }

    /// <summary>
    /// Matches SaveContractorContract tag for tag. Only the contract name differs, which changes
    /// the XML root element name but nothing in protobuf's binary output, since that carries no
    /// type name.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetContractorContract")]
    [DataContract(Name = "GetContractorContract", Namespace = "http://brinonex.org")]
    public class GetContractorContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ErrorCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ErrorDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContractorInfo _ContractorInfo;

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
        [DataMember(Name = "ContractorInfo", Order = 3)]
        public ContractorInfo ContractorInfo
        {
            get { return _ContractorInfo; }
            set { _ContractorInfo = value; }
        }
    }

    /// <summary>
    /// Carries no payload beyond the error pair, so a delete result has tags 1 and 2 only.
    /// </summary>
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "DeleteContractorContract")]
    [DataContract(Name = "DeleteContractorContract", Namespace = "http://brinonex.org")]
    public class DeleteContractorContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ErrorCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ErrorDescription;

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
    }

    /// <summary>
    /// Has the same bare DataContract as the save request, yet each DataMember sets its own Name
    /// and Order. RecOffset and RecOnPage default to 0 and Hash to null when the caller leaves them
    /// unset.
    /// </summary>
    [DataContract]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetSettlementAccountsRequestContract")]
    public class GetSettlementAccountsRequestContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _RecOffset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _RecOnPage;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Hash;

        [ProtoMember(1)]
        [DataMember(Name = "RecOffset", Order = 1)]
        public int RecOffset
        {
            get { return _RecOffset; }
            set { _RecOffset = value; }
        }

        [ProtoMember(2)]
        [DataMember(Name = "RecOnPage", Order = 2)]
        public int RecOnPage
        {
            get { return _RecOnPage; }
            set { _RecOnPage = value; }
        }

        [ProtoMember(3)]
        [DataMember(Name = "Hash", Order = 3)]
        public string Hash
        {
            get { return _Hash; }
            set { _Hash = value; }
        }
    }

    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetSettlementAccountsContract")]
    [DataContract(Name = "GetSettlementAccountsContract", Namespace = "http://brinonex.org")]
    public class GetSettlementAccountsContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ErrorCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ErrorDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Hash;

        /// <summary>
        /// Kept separately from Items, so its value need not equal Items.Count; nothing in this
        /// class ties the two together.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _TotalCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SettlementAccountInfo> _Items;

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
        [DataMember(Name = "Hash", Order = 3)]
        public string Hash
        {
            get { return _Hash; }
            set { _Hash = value; }
        }

        [ProtoMember(4)]
        [DataMember(Name = "TotalCount", Order = 4)]
        public int TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; }
        }

        /// <summary>
        /// Null unless assigned. protobuf-net writes no elements for an empty list, so a receiver
        /// may get null where the sender had an empty list.
        /// </summary>
        [ProtoMember(5)]
        [DataMember(Name = "Items", Order = 5)]
        public List<SettlementAccountInfo> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }
    }
}

/*
 * Returns one WaybillInfo alongside the same error code and description pair, mapped for
 * data-contract and protobuf serialization with matching member orders and tags.
 */
namespace GALRARIX.DataContracts
{
    using System;
    using System.Runtime.Serialization;
    using ProtoBuf;

    [Serializable]
    [DataContract(
        Name = "GetWaybillContract",
        Namespace = "http://contracts.example")]
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetWaybillContract")]
    public class GetWaybillContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Tag 3 follows the two error fields; as a reference type it stays null unless set.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "WaybillInfo", Order = 3)]
        public WaybillInfo WaybillInfo { get; set; }
    }
}

/*
 * Holds two request contracts that each carry only a waybill id, one for reading and one for
 * deleting. Unlike the document contracts, they are not marked [Serializable], so they carry only
 * the protobuf and data contract attributes.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request for one waybill by id.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "GetWaybillRequestContract")]
    [DataContract(Name = "GetWaybillRequestContract", Namespace = "http://contracts.example")]
    public class GetWaybillRequestContract
    {
        /// <summary>
        /// The id is tag 1 and Order 1 in both request classes, matching the position of Id in
        /// WaybillInfo.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }
    }

    /// <summary>
    /// Request to delete one waybill by id.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "DeleteWaybillRequestContract")]
    [DataContract(Name = "DeleteWaybillRequestContract", Namespace = "http://contracts.example")]
    public class DeleteWaybillRequestContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }
    }
}

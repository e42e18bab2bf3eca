/*
 * Defines the wire shapes for a ledger service's statement and waybill calls. Responses carry an
 * error code and text, and some add a hash, a count, one statement or a list of statements.
 * Requests carry one statement, or paging and filter fields. Each type is written by both the data
 * contract serializer and protobuf-net, so a member's Order and its proto tag are its identity on
 * the wire. Because UseProtoMembersOnly is set, only members with a ProtoMember tag travel over
 * protobuf.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Response for a statement list. A new instance has ErrorCode 0, so it reads as success until
    /// a handler sets a code. protobuf-net writes nothing for an empty list, so Items may arrive as
    /// null rather than empty.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GetStatementsContract", Namespace = "http://ledgerservice.example")]
    [ProtoBuf.ProtoContract(UseProtoMembersOnly = true, Name = @"GetStatementsContract")]
    public class GetStatementsContract
    {
        /// <summary>
        /// Код ошибки. Если он <>0 - были ошибки при обработке.
        /// </summary>
        [DataMember(Name = "ErrorCode", Order = 1), ProtoBuf.ProtoMember(1)]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Описание ошибки.
        /// </summary>
        [DataMember(Name = "ErrorDescription", Order = 2), ProtoBuf.ProtoMember(2)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Хранидет результат расчета хэш-суммы таблицы.
        /// </summary>
        [DataMember(Name = "Hash", Order = 3), ProtoBuf.ProtoMember(3)]
        public string Hash { get; set; }

        /// <summary>
        /// Общее кол-во записей в таблице.
        /// </summary>
        [DataMember(Name = "TotalCount", Order = 4), ProtoBuf.ProtoMember(4)]
        public int TotalCount { get; set; }

        /// <summary>
        /// записи из таблицы
        /// </summary>
        [DataMember(Name = "Items", Order = 5), ProtoBuf.ProtoMember(5)]
        public List<StatementInfo> Items { get; set; }
    }



    /// <summary>
    /// No Name or Namespace is given, so the data contract name is the class name and the namespace
    /// is the default one derived from the CLR namespace, unlike the response types.
    /// </summary>
    [DataContract]
    [ProtoBuf.ProtoContract(UseProtoMembersOnly = true, Name = @"SaveStatementRequestContract")]
    public class SaveStatementRequestContract
    {
        /// <summary>
        /// Without Name or Order, this member is serialized under its property name.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public StatementInfo StatementInfo{ get; set; }
    }

    /// <summary>
    /// Response to a delete, holding only the error pair.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DeleteStatementContract", Namespace = "http://ledgerservice.example")]
    [ProtoBuf.ProtoContract(UseProtoMembersOnly = true, Name = @"DeleteStatementContract")]
    public class DeleteStatementContract
    {
        /// <summary>
        /// Код ошибки. Если он <>0 - были ошибки при обработке.
        /// </summary>
        [DataMember(Name = "ErrorCode", Order = 1), ProtoBuf.ProtoMember(1)]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Описание ошибки.
        /// </summary>
        [DataMember(Name = "ErrorDescription", Order = 2), ProtoBuf.ProtoMember(2)]
        public string ErrorDescription { get; set; }
    }

    /// <summary>
    /// Response for a single statement, keeping the error pair at tags 1 and 2 like the other
    /// responses.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GetStatementContract", Namespace = "http://ledgerservice.example")]
    [ProtoBuf.ProtoContract(UseProtoMembersOnly = true, Name = @"GetStatementContract")]
    public class GetStatementContract
    {
        /// <summary>
        /// Код ошибки. Если он <>0 - были ошибки при обработке.
        /// </summary>
        [DataMember(Name = "ErrorCode", Order = 1), ProtoBuf.ProtoMember(1)]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Описание ошибки.
        /// </summary>
        [DataMember(Name = "ErrorDescription", Order = 2), ProtoBuf.ProtoMember(2)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Tag 3 and Order 3 follow the error pair; renumbering either breaks peers built against
        /// the current layout.
        /// </summary>
        [DataMember(Name = "StatementInfo", Order = 3), ProtoBuf.ProtoMember(3)]
        public StatementInfo StatementInfo { get; set; }
    }

    [DataContract]
    [ProtoBuf.ProtoContract(UseProtoMembersOnly = true, Name = @"GetWaybillsRequestContract")]
    public class GetWaybillsRequestContract
    {
        /// <summary>
        /// Not range-checked here; zero or negative values pass through unchanged.
        /// </summary>
        [DataMember(Name = "RecOffset", Order = 1), ProtoBuf.ProtoMember(1)]
        public int RecOffset { get; set; }

        [DataMember(Name = "RecOnPage", Order = 2), ProtoBuf.ProtoMember(2)]
        public int RecOnPage { get; set; }

        [DataMember(Name = "TextFilter", Order = 3), ProtoBuf.ProtoMember(3)]
        public string TextFilter { get; set; }

        /// <summary>
        /// A plain int rather than an enum, so any number is accepted at this layer.
        /// </summary>
        [DataMember(Name = "WaybillListStatus", Order = 4), ProtoBuf.ProtoMember(4)]
        public int WaybillListStatus { get; set; }

        /// <summary>
        /// Nullable so the contractor filter can be absent; protobuf-net writes no field for null,
        /// and the reader gets null back.
        /// </summary>
        [DataMember(Name = "ContractorId", Order = 5), ProtoBuf.ProtoMember(5)]
        public int? ContractorId { get; set; }

        /// <summary>
        /// Dates travel as strings, so the contract does not check their format.
        /// </summary>
        [DataMember(Name = "BeginDate", Order = 6), ProtoBuf.ProtoMember(6)]
        public string BeginDate { get; set; }

        [DataMember(Name = "EndDate", Order = 7), ProtoBuf.ProtoMember(7)]
        public string EndDate { get; set; }

        /// <summary>
        /// The contract neither computes nor compares this value; it only carries it.
        /// </summary>
        [DataMember(Name = "Hash", Order = 8), ProtoBuf.ProtoMember(8)]
        public string Hash { get; set; } // помогает определить, изменилась ли таблица ,  null  - вернет все записи
    }

}

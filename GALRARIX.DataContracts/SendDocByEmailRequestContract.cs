/*
 * Asks the server to e-mail one document, named by DocId together with DocType, to a list of
 * addresses with a subject, a message and an attachment kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Request to e-mail a document.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "SendDocByEmailRequestContract")]
    [DataContract(Name = "SendDocByEmailRequestContract", Namespace = "http://contracts.example")]
    public class SendDocByEmailRequestContract
    {
        /// <summary>
        /// Read together with DocType, since bills, statements and waybills each carry their own
        /// int Id.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "DocId", Order = 1)]
        public int DocId { get; set; }

        /// <summary>
        /// DocType as its number.
        /// </summary>
        [ProtoMember(2)]
        [DataMember(Name = "DocType", Order = 2)]
        public int DocType { get; set; }

        /// <summary>
        /// SendDocByEmailDAL passes the request to the client unchanged, so an empty or null list
        /// is not caught on this side.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "Addresses", Order = 3)]
        public List<string> Addresses { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "Subject", Order = 4)]
        public string Subject { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "Message", Order = 5)]
        public string Message { get; set; }

        /// <summary>
        /// AttachType as its number.
        /// </summary>
        [ProtoMember(6)]
        [DataMember(Name = "AttachType", Order = 6)]
        public int AttachType { get; set; }
    }
}

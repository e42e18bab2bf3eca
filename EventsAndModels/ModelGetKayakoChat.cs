/*
 * Declares protobuf-net message contracts for chat data. One request/response message carries the
 * headers, integer and text request fields, and a list of posts. Each post carries its own list of
 * attachments.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace EventsAndModels
{
    [ProtoContract]
    public class ModelGetKayakoChat
    {
        /// <summary>
        /// The numbers 1 to 11 are the wire tags. Changing or reusing one breaks decoding between
        /// peers built with different numbering.
        /// </summary>
        [ProtoMember(1)]
        public RequestHeader requestHeader;
        [ProtoMember(2)]
        public ResponseHeader responseHeader;
        [ProtoMember(3)]
        public int chatId;
        [ProtoMember(4)]
        public int stopTimer;
        [ProtoMember(5)]
        public string TextFilter;
        [ProtoMember(6)]
        public int countReq;
        [ProtoMember(7)]
        public int startReq;
        /// <summary>
        /// Unlike its neighbours this is a property, but protobuf-net serializes it the same way
        /// under tag 8.
        /// </summary>
        [ProtoMember(8)]
        public int Count { get; set; }
        [ProtoMember(9)]
        public List<KayakoPost> Items;
        [ProtoMember(10)]
        public bool FromServer;
        [ProtoMember(11)]
        public string ChatSubject;
    }

    [ProtoContract]
    public class KayakoPost
    {
        [ProtoMember(1)]
        public int Id { get; set; }
        [ProtoMember(2)]
        public int CreatorId { get; set; }
        [ProtoMember(3)]
        public string CreatorFullName { get; set; }
        [ProtoMember(4)]
        public string Content { get; set; }
        [ProtoMember(5)]
        public DateTime Date { get; set; }
        [ProtoMember(6)]
        public bool isAnswer { get; set; }
        /// <summary>
        /// An empty list writes no entries. After decoding it can arrive as null rather than empty,
        /// so readers should check for null.
        /// </summary>
        [ProtoMember(7)]
        public List<KayakoAttachment> Attachments { get; set; }

    }

    [ProtoContract]
    public class KayakoAttachment
    {
        [ProtoMember(1)]
        public string URL { get; set; }
        [ProtoMember(2)]
        public string FileType { get; set; }
        [ProtoMember(3)]
        public int PostId { get; set; }
    }
}

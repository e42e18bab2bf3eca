/*
 * Defines protobuf-net message contracts: an envelope that carries both a paged, text-filtered
 * chat list request and its reply, the chat summary rows that reply holds, and payloads for a new
 * chat, a post on an existing ticket and a file attachment.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace EventsAndModels
{
	/// <summary>
	/// One instance carries the request fields and, in reply, Items. Each ProtoMember number is the
	/// field's wire tag, so renumbering or reusing one breaks exchange with peers built on the old
	/// layout.
	/// </summary>
	[ProtoContract]
	public class ModelGetKayakoChats
	{
		//request
		[ProtoMember(1)]
		public RequestHeader requestHeader;
		[ProtoMember(2)]
		public ResponseHeader responseHeader;

		[ProtoMember(3)]
		public int countReq;

		[ProtoMember(4)]
		public int startReq;

		[ProtoMember(5)]
		public string TextFilter;

		[ProtoMember(6)]
		public int Count { get; set; }

		//response
		[ProtoMember(7)]
		public List<KayakoChatInfo> Items;

		[ProtoMember(8)]
		public bool FromServer;
	}

	[ProtoContract]
	public class KayakoChatInfo
	{
		[ProtoMember(1)]
		public int Id { get; set; }

		[ProtoMember(2)]
		public int CreatorId { get; set; }

		[ProtoMember(3)]
		public string CreatorFullName { get; set; }

		[ProtoMember(4)]
		public string Subject { get; set; }

		[ProtoMember(5)]
		public string Status { get; set; }

		[ProtoMember(6)]
		public DateTime LastActivityDate { get; set; }
	}

	[ProtoContract]
	public class NewKayakoChat
	{
		[ProtoMember(1)]
		public string Subject { get; set; }

		[ProtoMember(2)]
		public string Content { get; set; }

	}

	[ProtoContract]
	public class NewKayakoPost
	{
		[ProtoMember(1)]
		public int TicketId { get; set; }

		[ProtoMember(2)]
		public string Subject { get; set; }

		[ProtoMember(3)]
		public string Content { get; set; }
	}

	[ProtoContract]
	public class NewKayakoAttachment
	{
		[ProtoMember(1)]
		public int TicketId { get; set; }

		/// <summary>
		/// Nullable, so protobuf-net writes no field when it is null and the attachment names only
		/// the ticket.
		/// </summary>
		[ProtoMember(2)]
		public int? PostId { get; set; }

		[ProtoMember(3)]
		public string URL { get; set; }

		[ProtoMember(4)]
		public string FileName { get; set; }

		[ProtoMember(5)]
		public string FileType { get; set; }
	}
}

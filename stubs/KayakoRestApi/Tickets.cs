// Stand-in for the ticket data types of the third-party helpdesk REST client library
// (assembly KayakoRestApi, namespace KayakoRestApi.Core.Tickets), which is not available here.
// Only the members the project's code reads; Kayako.KayakoManager fills them from the helpdesk's
// JSON replies.
using System.Collections.Generic;

namespace KayakoRestApi.Core.Tickets
{
	public class Ticket
	{
		public int Id { get; set; }
		public int UserId { get; set; }
		public string FullName { get; set; }
		public string Subject { get; set; }
		public int StatusId { get; set; }
		public string LastReplier { get; set; }
		/// <summary>Unix time, seconds.</summary>
		public long LastActivity { get; set; }
	}

	public class TicketPost
	{
		public int Id { get; set; }
		public int UserId { get; set; }
		public string FullName { get; set; }
		public string Contents { get; set; }
		/// <summary>Unix time, seconds.</summary>
		public int Dateline { get; set; }
		public bool HasAttachments { get; set; }
	}

	public class TicketPostCollection : List<TicketPost>
	{
		public TicketPostCollection()
		{
		}

		public TicketPostCollection(IEnumerable<TicketPost> posts) : base(posts)
		{
		}
	}

	public class TicketAttachment
	{
		public int Id { get; set; }
		public int TicketId { get; set; }
		public int TicketPostId { get; set; }
		public string FileName { get; set; }
		public string FileType { get; set; }
		/// <summary>File contents, base64.</summary>
		public string Contents { get; set; }
	}
}

// Stand-in for the helpdesk server that Kayako.KayakoManager talks to (users, tickets, posts,
// attachments), kept in memory beside the accounting web service stand-in. Paths are relative to
// HelpdeskPath (ChatConfig.KayakoAPIURL); every request carries apikey, salt and
// signature = base64(HMAC-SHA256(key: the secret key, data: salt)) with the keys this stand-in
// issued in the configuration (else HTTP 401). Reading is a GET, creating a form-encoded POST;
// replies are JSON with the members of the KayakoRestApi types; a missing single object is 404,
// bad input 400. Times are unix seconds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

using KayakoRestApi.Core.Tickets;
using KayakoRestApi.Core.Users;
using Newtonsoft.Json;

namespace Server
{
	public partial class ServiceStandIn
	{
		private readonly List<HelpdeskUser> helpdeskUsers = new List<HelpdeskUser>();
		private readonly List<HelpdeskTicket> helpdeskTickets = new List<HelpdeskTicket>();

		/// <summary>
		/// A reply of the helpdesk's staff to a ticket, as an agent would write it: a post by a user
		/// other than the ticket's owner. Returns the post id.
		/// </summary>
		public int HelpdeskReply(int ticketId, string staffName, string contents)
		{
			lock (sync)
			{
				var staff = helpdeskUsers.FirstOrDefault(u => u.User.FullName == staffName);
				if (staff == null)
				{
					staff = new HelpdeskUser { User = new User { Id = NextId(), FullName = staffName } };
					helpdeskUsers.Add(staff);
				}
				var ticket = helpdeskTickets.FirstOrDefault(t => t.Ticket.Id == ticketId);
				if (ticket == null)
					throw new ArgumentException("No such ticket", nameof(ticketId));
				return AddPost(ticket, staff.User, WebUtility.HtmlEncode(contents)).Id;
			}
		}

		private void AnswerHelpdesk(HttpListenerContext context, string path)
		{
			var request = context.Request;
			int status = 200;
			object answer;
			string form;
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				form = reader.ReadToEnd();
			try
			{
				if (!SignedByApp(request.QueryString["apikey"], request.QueryString["salt"], request.QueryString["signature"]))
					throw new HelpdeskFault(401, "Bad apikey or signature");
				lock (sync)
				{
					var parts = path.Split('/');
					if (request.HttpMethod == "GET")
						answer = HelpdeskGet(parts, request.QueryString);
					else if (request.HttpMethod == "POST")
						answer = HelpdeskPost(parts, ReadForm(form));
					else
						throw new HelpdeskFault(405, "Method not allowed");
				}
			}
			catch (HelpdeskFault fault)
			{
				status = fault.Status;
				answer = fault.Message;
			}
			var response = context.Response;
			// Successful replies are serialized to JSON here, while the Kayako REST API itself
			// answers in XML. Errors go out as plain text carrying the fault's HTTP status.
			var bytes = Encoding.UTF8.GetBytes(status == 200 ? JsonConvert.SerializeObject(answer) : (string)answer);
			response.StatusCode = status;
			response.ContentType = status == 200 ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		private bool SignedByApp(string apiKey, string salt, string signature)
		{
			if (apiKey != helpdeskKey || string.IsNullOrEmpty(salt) || signature == null)
				return false;
			using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(helpdeskSecret)))
				return signature == Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(salt)));
		}

		private object HelpdeskGet(string[] parts, System.Collections.Specialized.NameValueCollection query)
		{
			if (parts.Length == 1 && parts[0] == "Users")
			{
				var name = query["name"];
				return helpdeskUsers.Where(u => Same(u.User.FullName, name) || Same(u.Email, name)).Select(u => u.User).ToList();
			}
			if (parts.Length == 2 && parts[0] == "Users")
				return UserOf(parts[1]).User;
			if (parts.Length == 1 && parts[0] == "Tickets")
			{
				var userId = Number(query["userid"], "userid");
				var tickets = helpdeskTickets.Where(t => t.Ticket.UserId == userId
						&& In(t.DepartmentId, query["departmentids"]) && In(t.Ticket.StatusId, query["statusids"]) && In(t.TypeId, query["typeids"]))
					.OrderByDescending(t => t.Ticket.LastActivity).ThenByDescending(t => t.Ticket.Id).Select(t => t.Ticket);
				if (query["start"] != null || query["count"] != null)
				{
					int start = Number(query["start"] ?? "0", "start"), count = Number(query["count"] ?? "0", "count");
					if (start < 0 || count < 0)
						throw new HelpdeskFault(400, "Bad start or count");
					tickets = tickets.Skip(start).Take(count);
				}
				return tickets.ToList();
			}
			if (parts[0] != "Tickets")
				throw new HelpdeskFault(404, "Not found");
			var ticket = TicketOf(parts[1]);
			if (parts.Length == 2)
				return ticket.Ticket;
			if (parts.Length == 3 && parts[2] == "Posts")
				return new TicketPostCollection(ticket.Posts);
			if (parts.Length == 4 && parts[2] == "Posts")
				return ticket.Posts.FirstOrDefault(p => p.Id.ToString() == parts[3]) ?? throw new HelpdeskFault(404, "No such post");
			if (parts.Length == 3 && parts[2] == "Attachments")
				return ticket.Attachments.Select(a => new TicketAttachment { Id = a.Id, TicketId = a.TicketId, TicketPostId = a.TicketPostId, FileName = a.FileName, FileType = a.FileType }).ToList();
			if (parts.Length == 4 && parts[2] == "Attachments")
				return ticket.Attachments.FirstOrDefault(a => a.Id.ToString() == parts[3]) ?? throw new HelpdeskFault(404, "No such attachment");
			throw new HelpdeskFault(404, "Not found");
		}

		private object HelpdeskPost(string[] parts, Dictionary<string, string> form)
		{
			if (parts.Length == 1 && parts[0] == "Users")
			{
				var fullName = Field(form, "fullname");
				if (helpdeskUsers.Any(u => Same(u.User.FullName, fullName)))
					throw new HelpdeskFault(400, "User exists: " + fullName);
				var user = new HelpdeskUser { User = new User { Id = NextId(), FullName = fullName }, Email = Field(form, "email"), Password = Field(form, "password") };
				helpdeskUsers.Add(user);
				return user.User;
			}
			if (parts.Length == 1 && parts[0] == "Tickets")
			{
				var owner = UserOf(Field(form, "userid"), 400).User;
				var ticket = new HelpdeskTicket
				{
					Ticket = new Ticket { Id = NextId(), UserId = owner.Id, FullName = owner.FullName, Subject = Field(form, "subject"), StatusId = Number(Field(form, "statusid"), "statusid") },
					DepartmentId = Number(Field(form, "departmentid"), "departmentid"),
					PriorityId = Number(Field(form, "priorityid"), "priorityid"),
					TypeId = Number(Field(form, "typeid"), "typeid")
				};
				AddPost(ticket, owner, Field(form, "contents"));
				helpdeskTickets.Add(ticket);
				return ticket.Ticket;
			}
			if (parts.Length != 3 || parts[0] != "Tickets")
				throw new HelpdeskFault(404, "Not found");
			var target = TicketOf(parts[1]);
			if (parts[2] == "Posts")
				return AddPost(target, UserOf(Field(form, "userid"), 400).User, Field(form, "contents"));
			if (parts[2] == "Attachments")
			{
				var postId = Field(form, "ticketpostid");
				var post = target.Posts.FirstOrDefault(p => p.Id.ToString() == postId) ?? throw new HelpdeskFault(400, "No such post in the ticket: " + postId);
				var fileName = Field(form, "filename");
				var contents = Field(form, "contents");
				try
				{
					Convert.FromBase64String(contents);
				}
				catch (FormatException)
				{
					throw new HelpdeskFault(400, "contents is not base64");
				}
				var attachment = new TicketAttachment { Id = NextId(), TicketId = target.Ticket.Id, TicketPostId = post.Id, FileName = fileName, FileType = FileTypeOf(fileName), Contents = contents };
				target.Attachments.Add(attachment);
				post.HasAttachments = true;
				return attachment;
			}
			throw new HelpdeskFault(404, "Not found");
		}

		/// <summary>A post of the user; the ticket's last replier and activity follow it.</summary>
		private TicketPost AddPost(HelpdeskTicket ticket, User author, string contents)
		{
			var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			var post = new TicketPost { Id = NextId(), UserId = author.Id, FullName = author.FullName, Contents = contents, Dateline = (int)now };
			ticket.Posts.Add(post);
			ticket.Ticket.LastReplier = author.FullName;
			ticket.Ticket.LastActivity = now;
			return post;
		}

		private HelpdeskUser UserOf(string id, int status = 404)
		{
			return helpdeskUsers.FirstOrDefault(u => u.User.Id.ToString() == id) ?? throw new HelpdeskFault(status, "No such user: " + id);
		}

		private HelpdeskTicket TicketOf(string id)
		{
			return helpdeskTickets.FirstOrDefault(t => t.Ticket.Id.ToString() == id) ?? throw new HelpdeskFault(404, "No such ticket: " + id);
		}

		/// <summary>True when ids (comma-joined) is empty or names the value.</summary>
		private static bool In(int value, string ids)
		{
			return string.IsNullOrEmpty(ids) || ids.Split(',').Contains(value.ToString());
		}

		private static int Number(string value, string name)
		{
			int number;
			if (!int.TryParse(value, out number))
				throw new HelpdeskFault(400, "Bad " + name + ": " + value);
			return number;
		}

		/// <summary>A required form field; empty or missing is bad input.</summary>
		private static string Field(Dictionary<string, string> form, string name)
		{
			string value;
			if (!form.TryGetValue(name, out value) || string.IsNullOrWhiteSpace(value))
				throw new HelpdeskFault(400, "Missing " + name);
			return value;
		}

		/// <summary>application/x-www-form-urlencoded: '+' is a space, %XX an escaped byte.</summary>
		private static Dictionary<string, string> ReadForm(string form)
		{
			var fields = new Dictionary<string, string>();
			foreach (var pair in form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var at = pair.IndexOf('=');
				fields[WebUtility.UrlDecode(at < 0 ? pair : pair.Substring(0, at))] = at < 0 ? "" : WebUtility.UrlDecode(pair.Substring(at + 1));
			}
			return fields;
		}

		private static string FileTypeOf(string fileName)
		{
			switch (Path.GetExtension(fileName).ToLowerInvariant())
			{
				case ".png": return "image/png";
				case ".jpg": case ".jpeg": return "image/jpeg";
				case ".txt": return "text/plain";
				case ".pdf": return "application/pdf";
				default: return "application/octet-stream";
			}
		}

		private sealed class HelpdeskFault : Exception
		{
			public readonly int Status;

			public HelpdeskFault(int status, string message) : base(message)
			{
				Status = status;
			}
		}

		private sealed class HelpdeskUser
		{
			public User User;
			public string Email, Password;
		}

		private sealed class HelpdeskTicket
		{
			public Ticket Ticket;
			public int DepartmentId, PriorityId, TypeId;
			public readonly List<TicketPost> Posts = new List<TicketPost>();
			public readonly List<TicketAttachment> Attachments = new List<TicketAttachment>();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using GALRARIX.LocalStorage;
using KayakoRestApi.Core.Tickets;
using KayakoRestApi.Core.Users;
using Newtonsoft.Json;

namespace Kayako
{
	/// <summary>
	/// The app's wrapper around the helpdesk REST API, used by the support-chat controllers.
	/// Address, keys, ticket defaults, filters and the current helpdesk user come from
	/// KayakoSettingsStorage (filled from the server configuration's ChatConfig).
	///
	/// Protocol: every request carries the query parameters apikey, salt and
	/// signature = base64(HMAC-SHA256(key: secret key, data: salt)). Creating is a form-encoded
	/// POST; every reply is JSON with the members of the KayakoRestApi types. A single object that
	/// does not exist is answered with 404.
	/// </summary>
	public class KayakoManager
	{
		private static readonly HttpClient client = new HttpClient();

		private readonly KayakoSettingEntity settings;
		private int userId;

		public KayakoManager()
		{
			using (var storage = new KayakoSettingsStorage())
			{
				settings = storage.Get();
			}
			userId = settings.userId;
		}

		#region Users

		/// <summary>
		/// Id of the helpdesk user with this name, or -1 when there is none.
		/// </summary>
		public int GetUser(string name)
		{
			var users = Get<List<User>>("Users", "name=" + Uri.EscapeDataString(name ?? ""));
			return users.Count > 0 ? users[0].Id : -1;
		}

		public User GetUser(int userId)
		{
			return Get<User>("Users/" + userId);
		}

		public int CreateUser(string fullName, string email, string password)
		{
			return Post<User>("Users", Form("fullname", fullName, "email", email, "password", password)).Id;
		}

		/// <summary>
		/// Tickets and posts made after this call are made in the name of this user.
		/// </summary>
		public void SetCurrentUser(int userId)
		{
			this.userId = userId;
		}

		#endregion

		#region Tickets

		public List<Ticket> GetTicketsOfCurrentUser()
		{
			return Get<List<Ticket>>("Tickets", TicketsQuery());
		}

		public List<Ticket> GetTicketsOfCurrentUser(int count, int start)
		{
			return Get<List<Ticket>>("Tickets", TicketsQuery() + "&start=" + start + "&count=" + count);
		}

		public Ticket GetTicket(int ticketId)
		{
			return Get<Ticket>("Tickets/" + ticketId);
		}

		/// <summary>
		/// Opens a ticket with the department, priority, type and status set up for the app.
		/// </summary>
		public int CreateTicket(string subject, string contents)
		{
			return Post<Ticket>("Tickets", Form("subject", subject, "contents", contents, "userid", userId.ToString(),
				"departmentid", settings.createDepartment.ToString(), "priorityid", settings.createPriority.ToString(),
				"typeid", settings.createType.ToString(), "statusid", settings.createStatus.ToString())).Id;
		}

		private string TicketsQuery()
		{
			// The stored filters are ';'-joined ids; the helpdesk takes them comma-joined.
			return "userid=" + userId +
				"&departmentids=" + Uri.EscapeDataString((settings.filterDepartments ?? "").Replace(';', ',')) +
				"&statusids=" + Uri.EscapeDataString((settings.filterStatuses ?? "").Replace(';', ',')) +
				"&typeids=" + Uri.EscapeDataString((settings.filterTypes ?? "").Replace(';', ','));
		}

		#endregion

		#region Posts

		public TicketPostCollection GetTicketPosts(int ticketId)
		{
			return Get<TicketPostCollection>("Tickets/" + ticketId + "/Posts");
		}

		/// <summary>
		/// A page of posts counted from the newest one: start 0, count 3 gives the three latest.
		/// </summary>
		public TicketPostCollection GetTicketPosts(int ticketId, int start, int count)
		{
			return new TicketPostCollection(GetTicketPosts(ticketId).OrderByDescending(p => p.Id).Skip(start).Take(count));
		}

		public int GetTicketPostsCount(int ticketId)
		{
			return GetTicketPosts(ticketId).Count;
		}

		public TicketPost GetTicketPost(int ticketId, int postId)
		{
			return Get<TicketPost>("Tickets/" + ticketId + "/Posts/" + postId);
		}

		public int CreateTicketPost(int ticketId, string subject, string contents)
		{
			return Post<TicketPost>("Tickets/" + ticketId + "/Posts",
				Form("subject", subject, "contents", contents, "userid", userId.ToString())).Id;
		}

		/// <summary>
		/// True when the post's author is not the ticket's owner, i.e. the post answers the
		/// customer who opened the ticket.
		/// </summary>
		public bool isPoster(int userId, int ticketId)
		{
			var ticket = GetTicket(ticketId);
			return ticket != null && ticket.UserId != userId;
		}

		#endregion

		#region Attachments

		public List<TicketAttachment> GetAttachments(int ticketId)
		{
			return Get<List<TicketAttachment>>("Tickets/" + ticketId + "/Attachments");
		}

		public TicketAttachment GetAttachment(int ticketId, int attachmentId)
		{
			return Get<TicketAttachment>("Tickets/" + ticketId + "/Attachments/" + attachmentId);
		}

		/// <summary>
		/// contents is base64 with '+' already written as %2B, so it goes into the form as it is.
		/// </summary>
		public int CreateAttachment(int ticketId, int postId, string fileName, string contents)
		{
			return Post<TicketAttachment>("Tickets/" + ticketId + "/Attachments",
				Form("ticketpostid", postId.ToString(), "filename", fileName) + "&contents=" + contents).Id;
		}

		/// <summary>
		/// An attachment belongs to a post, so a file sent to the ticket itself comes with a new post
		/// of the current user that names the file.
		/// </summary>
		public int CreateAttachment(int ticketId, string fileName, string contents)
		{
			var postId = CreateTicketPost(ticketId, "", Screen(fileName));
			return CreateAttachment(ticketId, postId, fileName, contents);
		}

		#endregion

		#region Text and time

		/// <summary>
		/// Text goes to the helpdesk HTML-encoded; Descreen turns it back.
		/// </summary>
		public string Screen(string text)
		{
			return WebUtility.HtmlEncode(text);
		}

		public string Descreen(string text)
		{
			return WebUtility.HtmlDecode(text);
		}

		public DateTime FromUnixTime(long unixTime)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unixTime).LocalDateTime;
		}

		#endregion

		#region HTTP

		private string Url(string path, string query)
		{
			var salt = Guid.NewGuid().ToString("N");
			string signature;
			using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(settings.secretKey ?? "")))
			{
				signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(salt)));
			}

			return settings.apiUrl.TrimEnd('/') + "/" + path + "?" + (query == null ? "" : query + "&") +
				"apikey=" + Uri.EscapeDataString(settings.apiKey ?? "") + "&salt=" + salt +
				"&signature=" + Uri.EscapeDataString(signature);
		}

		private static string Form(params string[] pairs)
		{
			var parts = new List<string>();
			for (int i = 0; i < pairs.Length; i += 2)
			{
				parts.Add(pairs[i] + "=" + Uri.EscapeDataString(pairs[i + 1] ?? ""));
			}
			return string.Join("&", parts);
		}

		/// <summary>
		/// A missing single object (404) gives null; any other failure throws.
		/// </summary>
		private T Get<T>(string path, string query = null) where T : class
		{
			using (var response = client.GetAsync(Url(path, query)).GetAwaiter().GetResult())
			{
				if (response.StatusCode == HttpStatusCode.NotFound)
				{
					return null;
				}
				return Read<T>(response);
			}
		}

		private T Post<T>(string path, string form) where T : class
		{
			var content = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
			using (var response = client.PostAsync(Url(path, null), content).GetAwaiter().GetResult())
			{
				return Read<T>(response);
			}
		}

		private static T Read<T>(HttpResponseMessage response)
		{
			response.EnsureSuccessStatusCode();
			return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
		}

		#endregion
	}
}

// Stand-in for the accounting web service (and the helpdesk server, Helpdesk.cs) that the app's
// WebServiceClient and AuthHelper talk to. One small HTTP server on 127.0.0.1 with in-memory data:
// JSON bodies in the shape of the project's own data contracts (GALRARIX.DataContracts), every reply
// computed from what it has been sent. Host, dispatch, sign-in and the test API live here; the
// service calls are in ServiceStandIn.Calls.cs, the reference directories in Directories.cs.
//
// URL scheme (relative to the base address, which the app reads from GALRARIX_SERVICE_URL):
//   Auth/LogOn, Auth/Refresh, Auth/LogOff                          (Constants.Get/Refresh/LogoutRelativeUrl)
//   <Area>/<WebServiceClient method name>, e.g. Bills/GetBills      (see WebServiceClient)
//   helpdesk/...                                                    (the helpdesk stand-in, Helpdesk.cs)
//   pictures/<name>                                                 (a plain GET of a picture, Pictures.cs)
// Every call is a POST of the request contract as JSON with the service's HTTP Basic credentials
// (Constants.ServiceLogin/ServicePassword; wrong ones get HTTP 401) and, once signed in, the
// access token in the WebServiceClient.AccessTokenHeader header. Errors of the service itself are
// answered with HTTP 200 and ErrorCode/ErrorDescription set (ServerErrorCodes values).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using GALRARIX.ServiceFacade;
using Newtonsoft.Json;

namespace Server
{
	/// <summary>
	/// The accounting web service stand-in. Start it, point GALRARIX_SERVICE_URL at BaseUrl, stop it.
	/// </summary>
	public partial class ServiceStandIn : IDisposable
	{
		/// <summary>Lifetime of an access token, in seconds (AccessTokenContract.ExpiresIn).</summary>
		public const int AccessTokenLifetime = 3600;

		private HttpListener listener;
		private Thread loop;
		private readonly object sync = new object();
		private readonly Dictionary<string, Func<string, Account, string>> routes = new Dictionary<string, Func<string, Account, string>>();

		private readonly List<Account> accounts = new List<Account>();
		private readonly Dictionary<string, Session> accessTokens = new Dictionary<string, Session>();
		private readonly Dictionary<string, Account> refreshTokens = new Dictionary<string, Account>();
		private readonly List<SentMail> outbox = new List<SentMail>();
		private int lastId;

		/// <summary>Rows per page that the configuration reply gives.</summary>
		public int ItemsOnPage = Constants.ItemsOnPageDefault;

		/// <summary>"http://127.0.0.1:port/" once started.</summary>
		public string BaseUrl { get; private set; }

		public ServiceStandIn()
		{
			On<GetAccessTokenRequestContract, AccessTokenContract>("Auth/LogOn", LogOn, signedIn: false);
			On<RefreshAccessTokenRequestContract, AccessTokenContract>("Auth/Refresh", Refresh, signedIn: false);
			On<LogoutRequestContract, LogoutContract>("Auth/LogOff", LogOff, signedIn: false);
			AddServiceCalls();
		}

		#region Host

		/// <summary>Listens on 127.0.0.1:port (0 = any free port).</summary>
		public void Start(int port = 0)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Start("http://127.0.0.1:" + port + "/");
		}

		/// <summary>Listens on an HttpListener prefix such as "http://127.0.0.1:5000/".</summary>
		public void Start(string prefix)
		{
			if (!new Uri(prefix).IsLoopback)
				throw new ArgumentException("The stand-in only listens on the loopback address", nameof(prefix));
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			BaseUrl = prefix;
			loop = new Thread(Serve) { IsBackground = true, Name = "ServiceStandIn" };
			loop.Start();
		}

		public void Stop()
		{
			if (listener == null)
				return;
			listener.Close();
			loop.Join();
			listener = null;
		}

		public void Dispose()
		{
			Stop();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
				{
					// The client went away or the listener was closed mid-answer; nothing to answer.
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			var path = context.Request.Url.AbsolutePath.Trim('/');
			if (path.StartsWith(HelpdeskPath))
			{
				AnswerHelpdesk(context, path.Substring(HelpdeskPath.Length));
				return;
			}
			if (path.StartsWith(PicturesPath))
			{
				AnswerPicture(context, path.Substring(PicturesPath.Length));
				return;
			}
			var response = context.Response;
			Func<string, Account, string> route;
			if (!routes.TryGetValue(path, out route))
			{
				response.StatusCode = 404;
			}
			else if (context.Request.HttpMethod != "POST")
			{
				response.StatusCode = 405;
			}
			else if (context.Request.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Constants.ServiceLogin + ":" + Constants.ServicePassword)))
			{
				response.StatusCode = 401;
			}
			else
			{
				string body;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd();
				string json;
				lock (sync)
					json = route(body, FindSession(context.Request.Headers[WebServiceClient.AccessTokenHeader]));
				var bytes = Encoding.UTF8.GetBytes(json);
				response.ContentType = "application/json; charset=utf-8";
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			response.Close();
		}

		/// <summary>
		/// Registers a call: the body is read as TReq, the handler's answer (or the error it raised,
		/// as a TResp with ErrorCode/ErrorDescription) is written back. Calls that need a signed-in
		/// user get its account; without a valid token they answer NotAuthorized.
		/// </summary>
		private void On<TReq, TResp>(string path, Func<TReq, Account, TResp> handler, bool signedIn = true)
			where TReq : class where TResp : new()
		{
			routes[path] = (body, account) =>
			{
				object answer;
				try
				{
					if (signedIn && account == null)
						throw new Fault(ServerErrorCodes.NotAuthorized, "Требуется авторизация");
					TReq request;
					try
					{
						request = JsonConvert.DeserializeObject<TReq>(body, NetHelper.JsonSettings);
					}
					catch (JsonException e)
					{
						throw new Fault(ServerErrorCodes.InvalidObject, "Запрос не разобран: " + e.Message);
					}
					if (request == null)
						throw new Fault(ServerErrorCodes.InvalidObject, "Пустой запрос");
					answer = handler(request, account);
				}
				catch (Fault fault)
				{
					answer = new TResp();
					Set(answer, "ErrorCode", (int)fault.Code);
					Set(answer, "ErrorDescription", fault.Message);
				}
				return JsonConvert.SerializeObject(answer, NetHelper.JsonSettings);
			};
		}

		private Account FindSession(string accessToken)
		{
			Session session;
			if (accessToken == null || !accessTokens.TryGetValue(accessToken, out session))
				return null;
			if (session.Expires > DateTime.Now)
				return session.Account;
			accessTokens.Remove(accessToken);
			return null;
		}

		#endregion

		#region Sign-in

		private AccessTokenContract LogOn(GetAccessTokenRequestContract request, Account none)
		{
			var account = accounts.FirstOrDefault(a => (Same(a.UserName, request.UserName) || Same(a.Email, request.UserName))
				&& Same(a.PasswordMd5, request.Password));
			if (account == null)
				throw new Fault(ServerErrorCodes.IncorrectLoginOrPassword, "Неверное имя пользователя или пароль");
			account.PushToken = request.PushToken;
			return IssueTokens(account);
		}

		private AccessTokenContract Refresh(RefreshAccessTokenRequestContract request, Account none)
		{
			Account account;
			if (request.RefreshToken == null || !refreshTokens.TryGetValue(request.RefreshToken, out account))
				throw new Fault(ServerErrorCodes.NotAuthorized, "Сессия завершена, войдите снова");
			refreshTokens.Remove(request.RefreshToken);
			account.PushToken = request.PushToken;
			return IssueTokens(account);
		}

		/// <summary>
		/// Ends the session of the token sent (the app may already have dropped it) and stops pushes
		/// to the device's push token.
		/// </summary>
		private LogoutContract LogOff(LogoutRequestContract request, Account account)
		{
			foreach (var token in accessTokens.Where(t => t.Value.Account == account).Select(t => t.Key).ToList())
				accessTokens.Remove(token);
			foreach (var a in accounts.Where(a => a == account || (request.PushToken != null && a.PushToken == request.PushToken)))
				a.PushToken = null;
			return new LogoutContract();
		}

		private AccessTokenContract IssueTokens(Account account)
		{
			var access = NewToken();
			var refresh = NewToken();
			accessTokens[access] = new Session { Account = account, Expires = DateTime.Now.AddSeconds(AccessTokenLifetime) };
			refreshTokens[refresh] = account;
			return new AccessTokenContract { AccessToken = access, RefreshToken = refresh, ExpiresIn = AccessTokenLifetime, FirmId = account.FirmId };
		}

		private static string NewToken()
		{
			return Guid.NewGuid().ToString("N");
		}

		#endregion

		#region Test API

		/// <summary>
		/// Creates an account as the RegisterAccount call does (password in plain text here) and
		/// returns its firm id; for a run that needs a ready login.
		/// </summary>
		public int AddAccount(string userName, string email, string password, string phone)
		{
			lock (sync)
				return Register(new RegisterAccountRequestContract
				{
					UserName = userName, Email = email, Password = MD5.GetMd5String(password), Phone = phone,
					LegalType = 1, TaxetionSystem = new List<int> { (int)TaxetionSystem.USN }
				}).FirmId;
		}

		/// <summary>
		/// The paid chat flag of an account (FirmAccountInfo.ChatEnabled). Every account starts
		/// unpaid; only a test sets it.
		/// </summary>
		public void SetChatEnabled(string userName, bool paid)
		{
			lock (sync)
				AccountOf(userName).ChatEnabled = paid;
		}

		/// <summary>
		/// Adds an operation to a settlement account, as the bank's statement feed would.
		/// </summary>
		public void AddBankOperation(string userName, int settlementAccountId, string operationName)
		{
			lock (sync)
			{
				var account = AccountOf(userName);
				if (!account.SettlementAccounts.Any(s => s.Id == settlementAccountId))
					throw new ArgumentException("No such settlement account", nameof(settlementAccountId));
				account.Operations.Add(new BankOperation { SettlementAccountId = settlementAccountId, Info = new OperationInfo { Id = NextId(), OperationName = operationName } });
			}
		}

		/// <summary>The mails the service was asked to send (documents, firm requisites).</summary>
		public List<SentMail> Outbox
		{
			get { lock (sync) return outbox.ToList(); }
		}

		private Account AccountOf(string userName)
		{
			var account = accounts.FirstOrDefault(a => Same(a.UserName, userName));
			if (account == null)
				throw new ArgumentException("No such account: " + userName, nameof(userName));
			return account;
		}

		#endregion

		#region Helpers

		private int NextId()
		{
			return ++lastId;
		}

		private static bool Same(string a, string b)
		{
			return a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>MD5 of the JSON of a list: equal lists give equal hashes.</summary>
		private static string HashOf(object value)
		{
			return MD5.GetMd5String(JsonConvert.SerializeObject(value, NetHelper.JsonSettings));
		}

		/// <summary>
		/// A page of a list reply: Items = items[offset .. offset + onPage) (onPage 0 = to the end),
		/// TotalCount and Hash of the whole list.
		/// </summary>
		private static TResp Page<TResp, T>(IEnumerable<T> items, int offset, int onPage) where TResp : new()
		{
			if (offset < 0 || onPage < 0)
				throw new Fault(ServerErrorCodes.InvalidObject, "Неверные RecOffset/RecOnPage");
			var all = items.ToList();
			var reply = new TResp();
			Set(reply, "Items", all.Skip(offset).Take(onPage == 0 ? int.MaxValue : onPage).ToList());
			Set(reply, "TotalCount", all.Count);
			Set(reply, "Hash", HashOf(all));
			return reply;
		}

		private static void Set(object target, string member, object value)
		{
			var type = target.GetType();
			var property = type.GetProperty(member);
			if (property != null)
				property.SetValue(target, value);
			else
				type.GetField(member).SetValue(target, value);
		}

		private sealed class Fault : Exception
		{
			public readonly ServerErrorCodes Code;

			public Fault(ServerErrorCodes code, string description) : base(description)
			{
				Code = code;
			}
		}

		private sealed class Session
		{
			public Account Account;
			public DateTime Expires;
		}

		#endregion
	}

	/// <summary>A mail the service was asked to send.</summary>
	public class SentMail
	{
		public List<string> To;
		public string Subject;
		public string Body;
	}
}

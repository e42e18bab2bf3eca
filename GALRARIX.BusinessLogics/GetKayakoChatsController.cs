/*
 * Returns a page of the current user's chats to the UI, combining the local chat store with the
 * Kayako server. With a text filter, every ticket of the user is fetched, converted and filtered,
 * and one reply goes out. Without a filter, a stored page is sent first when it is not empty. The
 * same page is then fetched from the server, merged into storage and sent again, so the UI can get
 * two replies, told apart by FromServer. GetKayakoChat converts each ticket and also asks the
 * server for the creator's name.
 */
using Kayako;
using Miretra.Logger;

using GALRARIX.ServiceFacade;
using GALRARIX.CommonClasses;
using GALRARIX.LocalStorage;

using EventsAndModels;

using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;


namespace GALRARIX.BusinessLogics
{
	//
	// Handles ReqPutGetKayakoChats event
	//
	public class GetKayakoChatsController : ControllerBase, IJobController
	{
		#region properties

		private KayakoManager km;
		#endregion

		#region Controller Implementation
		public GetKayakoChatsController(): base()
		{}

		protected async override Task DoWorkAsync(object [] oModel)
		{
			Console.WriteLine("***get settings controller***");
			// This call sits outside the try, so a settings failure here is not turned into a
			// connection error.
			KayakoUsersController.SetKayakoSettings();

			try
			{
				km = new KayakoManager();
				List<KayakoChatInfo> chats = new List<KayakoChatInfo>();
				
				EnforceAuthenticated();
				ModelGetKayakoChats model = GetModel<ModelGetKayakoChats>(oModel);
				// A missing or non-positive count falls back to a page of 20.
				if(model.countReq <= 0)
					model.countReq = 20;
				
				if(!string.IsNullOrEmpty(model.TextFilter))
				{
					chats = GetForFilter(model.TextFilter);

					//send chat list
					Reply(model, chats, true);
				}
				else
				{
					//first check if we have chats locally
					chats = GetFromStorage(model.startReq, model.countReq);
						
					//if we have chats locally, send them and them check for updates
					if(chats.Any())
						Reply(model, chats, false);

					//get chats from server
					chats = GetFromServer(model.startReq, model.countReq);

					//if we have chats, save them or update
					if(chats.Any())
						SaveOrUpdate(chats);

					// Sent even when the server returns no chats, so the UI then gets an empty
					// list with FromServer true. Stored chats absent from the server page are left
					// in storage.
					Reply(model, chats, true);
				}
			}
			catch(Exception ex)
			{
				LogManager.AddLogRecord("Get kayako chats error" + ex, Log.LogLevel.ERROR);
				Console.WriteLine("Get Kayako chats error: " + ex.Message);
				throw new ServerErrorException ("", ErrorIdStorage.INTERNET_CONNECTION_PROBLEMS,
					"Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.");
			}
		}

		private List<KayakoChatInfo> GetFromServer(int start, int count)
		{
			// The manager takes count before start, and each ticket costs one extra GetUser call
			// inside GetKayakoChat.
			var chats = km.GetTicketsOfCurrentUser(count, start).Select(GetKayakoChat).ToList();
			return chats;
		}

		private List<KayakoChatInfo> GetFromStorage(int start, int count)
		{
			List<KayakoChatInfo> chats = new List<KayakoChatInfo>();

			using (ChatStorage st = new ChatStorage())
			{
				List<ChatEntity> ChatsEntities = st.GetRange(start, count);

				chats.AddRange(ChatsEntities.Select(c => { return c.ToKayakoChat(); }));
			}

			return chats;
		}

		private List<KayakoChatInfo> GetForFilter(string text)
		{
			List<KayakoChatInfo> chats = new List<KayakoChatInfo>();

			var tickets = km.GetTicketsOfCurrentUser();

			if(tickets.Any())
			{
				chats.AddRange(tickets.Select(GetKayakoChat));
				chats = FilterHelper.FilterChatsInfoByTextFilter(chats, text);
			}

			return chats;
		}

		/// <summary>
		/// Loads the stored rows for the given ids once. For each chat it copies the storage Id of
		/// the row with the same ChatId into the new entity, so Update replaces that row; chats
		/// with no match are added.
		/// </summary>
		private void SaveOrUpdate(List<KayakoChatInfo> chats)
		{
			int[] ids = chats.Select(c => { return c.Id; }).ToArray();

			using (ChatStorage storage = new ChatStorage())
			{
				//get
				List<ChatEntity> stChats = storage.GetAll(ids);

				chats.ForEach(c => 
					{ 
						//convert
						ChatEntity ent = ChatEntity.Create(c);

						//find
						ChatEntity found = stChats.FirstOrDefault(s => s.ChatId == c.Id);

						//update or add
						if(found != null)
						{
							ent.Id = found.Id;
							storage.Update(ent);
						}
						else
							storage.Add(ent);	
					});
			}
		}

		/// <summary>
		/// Status ids 1 and 2 give Open when the last replier's name equals the ticket's FullName
		/// and Answered otherwise; any other id gives Closed. For example, StatusId 2 with a
		/// LastReplier different from FullName yields Answered. A failure, such as a null
		/// LastReplier, becomes a connection error.
		/// </summary>
		private string CheckStatus(KayakoRestApi.Core.Tickets.Ticket ticket)
		{
			try
			{
				//answered
				if(ticket.StatusId == 1 || ticket.StatusId == 2)
					return ticket.LastReplier.Equals(ticket.FullName) ? "Open" : "Answered";
				else
					return "Closed";
			}
			catch (Exception ex)
			{
				LogManager.AddLogRecord("Get kayako chats error" + ex, Log.LogLevel.ERROR);
				Console.WriteLine("Get Kayako chats error: " + ex.Message);
				throw new ServerErrorException ("", ErrorIdStorage.INTERNET_CONNECTION_PROBLEMS,
					"Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.");
			}
		}

		private KayakoChatInfo GetKayakoChat(KayakoRestApi.Core.Tickets.Ticket ticket)
		{
			KayakoChatInfo ticketInfo = new KayakoChatInfo()
			{
				Id = ticket.Id,
				CreatorId = ticket.UserId,
				CreatorFullName = km.GetUser(ticket.UserId).FullName,
				Subject = km.Descreen(ticket.Subject),
				Status = CheckStatus(ticket),
				LastActivityDate = km.FromUnixTime(ticket.LastActivity)
			};

			return ticketInfo;
		}

		private void Reply(ModelGetKayakoChats model, List<KayakoChatInfo> chats, bool fromServer)
		{
			// Every reply marks the data as unchanged and sets Count from the list it sends.
			model.responseHeader.DataChanged = false;
			model.Count = chats.Count;
			model.Items = chats;
			model.FromServer = fromServer;

			DebugDumpModelInfo(model);
			//
			// Send reply to UI
			//
			ReplyToUI(model);
		}

		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutGetKayakoChats>(item.Parameters[0], exception);
		}
		#endregion

		private bool CheckInternetConnection()
		{
			Ping pingSender = new Ping ();

			// Create a buffer of 32 bytes of data to be transmitted.
			byte[] buffer = new byte[32];

			// Wait 1000 ms (1 second) for a reply.
			int timeout = 1000;

			PingOptions options = new PingOptions ();

			PingReply reply = pingSender.Send ("google.com", timeout, buffer, options);

			return reply.Status == IPStatus.Success;
		}
	}
}

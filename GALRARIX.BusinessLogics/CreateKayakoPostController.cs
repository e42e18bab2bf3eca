/*
 * Adds a post to an existing ticket on the Kayako server, replies to the UI with the new post id
 * and then caches the post locally. SavePost reads the post back from the server through the same
 * km and stores it as a PostEntity. The reply is sent before SavePost runs, so an exception while
 * caching still reaches the catch and is raised after the UI already has the id.
 */
using Miretra.Logger;

using GALRARIX.ServiceFacade;
using GALRARIX.CommonClasses;

using Kayako;
using EventsAndModels;
using KayakoRestApi.Core.Tickets;
using GALRARIX.LocalStorage;


using System.Threading.Tasks;
using System;

namespace GALRARIX.BusinessLogics
{
	//
	// Handles ReqPutCreateKayakoPost event
	//
	public class CreateKayakoPostController : ControllerBase, IJobController
	{
		#region properties

		private KayakoManager km;

		#endregion

		#region Controller Implementation
		public CreateKayakoPostController(): base()
		{}

		protected async override Task DoWorkAsync(object [] oModel)
		{
			try
			{
				Console.WriteLine("***get settings controller***");
				KayakoUsersController.SetKayakoSettings();
			}
			catch (Exception ex)
			{
				Console.WriteLine("Kayako login error: ");
				throw new ServerErrorException ("", ErrorIdStorage.INTERNET_CONNECTION_PROBLEMS,
					"Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.", ex);
			}
		
			try
			{
				km = new KayakoManager();
				//
				// Get model
				//
				ModelCreateKayakoPost model = GetModel<ModelCreateKayakoPost>(oModel);

				EnforceAuthenticated();
		
				model.PostId = km.CreateTicketPost(model.Post.TicketId, km.Screen(model.Post.Subject), km.Screen(model.Post.Content));
				if (DemoMode())
				{
					//
					// We do not work with a server.
					//
				}
				else
				{
				}
				//
				// Make debug dump.
				//
				DebugDumpModelInfo(model);
				//
				// Send reply to UI
				//
				ReplyToUI(model);
				SavePost(model.Post.TicketId, model.PostId);
			}
			catch(Exception ex) when (!(ex is NotAuthorizedException))
			{
				LogManager.AddLogRecord("Create kayako post error" + ex, Log.LogLevel.ERROR);
				Console.WriteLine("Create Kayako post error: " + ex.Message);
				throw new ServerErrorException ("", ErrorIdStorage.INTERNET_CONNECTION_PROBLEMS,
					"Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.", true);
			}

			return;
		}

		private void SavePost(int ticketId, int postId)
		{
			// A zero or negative id counts as no post, so nothing is fetched or stored.
			if(postId <= 0)
				return;
		
			//get post from server
			TicketPost kp = km.GetTicketPost(ticketId, postId);
		
			// Content passes through km.Descreen and Dateline through km.FromUnixTime, and
			// IsAnswer comes from km.isPoster for the post's user and ticket.
			PostEntity entity = new PostEntity()
			{
			    ChatId = ticketId,
			PostId = kp.Id,
			CreatorId = kp.UserId,
			CreatorFullName = kp.FullName,
			Content = km.Descreen(kp.Contents),
			Date = km.FromUnixTime((long)kp.Dateline),
			IsAnswer = km.isPoster(kp.UserId,ticketId)
			};
		
			using (PostStorage st = new PostStorage())
			{
				st.Add(entity);
			}
		}
		/// <summary>
		/// Reports failures under EvPutCreateKayakoPost with the job's first parameter as the
		/// request.
		/// </summary>
		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutCreateKayakoPost>(item.Parameters[0], exception);
		}
		#endregion
	}
}

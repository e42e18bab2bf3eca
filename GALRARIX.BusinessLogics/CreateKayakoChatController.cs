/*
 * Creates a new chat as a Kayako ticket and returns its id to the UI. DoWorkAsync loads settings,
 * builds a fresh manager and checks authentication. It then passes the subject and content, each
 * through km.Screen, to CreateTicket and stores the returned id in the model's ChatId before
 * replying. A failure while loading settings, or any later failure except a failed authentication
 * check, is raised as a connection-problem error for the UI.
 */
using Kayako;
using Miretra.Logger;

using GALRARIX.ServiceFacade;
using GALRARIX.CommonClasses;

using EventsAndModels;

using System.Threading.Tasks;
using System;

namespace GALRARIX.BusinessLogics
{
	public class CreateKayakoChatController : ControllerBase, IJobController
	{
		#region properties

		private KayakoManager km;

		#endregion

		#region Controller Implementation
	
		public CreateKayakoChatController(): base()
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
				// Unlike the catch below, this keeps the original exception as the inner
				// exception.
				throw new ServerErrorException ("", ErrorIdStorage.INTERNET_CONNECTION_PROBLEMS,
					"Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.", ex);
			}

			try
			{
				Console.WriteLine("Create Kyako chat --try ");
				km = new KayakoManager();
				//
				// Get model
				//
				ModelCreateKayakoChat model = GetModel<ModelCreateKayakoChat>(oModel);
				Console.WriteLine("Create Kyako chat --autlent ");

				// Runs after the model is read and before any server call. A
				// NotAuthorizedException therefore leaves before a ticket is created, and it
				// passes the catch filter unchanged.
				EnforceAuthenticated();
	
				//create chat on server
				Console.WriteLine("Create Kyako chat --createTicket begin ");
				// The ticket is created on the server before the reply, and nothing is stored
				// locally for a new chat.
				model.ChatId = km.CreateTicket(km.Screen(model.Chat.Subject), km.Screen(model.Chat.Content));
				Console.WriteLine("Create Kyako chat --createTicket end - ok ");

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
				Console.WriteLine("Create Kyako chat --debugdump ");
				DebugDumpModelInfo(model);
				//
				// Send reply to UI
				//
				Console.WriteLine("Create Kyako chat --reply ");
				ReplyToUI(model);
				Console.WriteLine("Create Kyako chat --ok ");
			}
			catch(Exception ex) when (!(ex is NotAuthorizedException))
			{
				LogManager.AddLogRecord("Create kayako chat error" + ex, Log.LogLevel.ERROR);
				Console.WriteLine("Create Kyako chat error: " + ex.Message);
				// Any error but a failed authentication check is turned into a connection problem
				// for the UI.
				throw new ServerErrorException ("", ErrorIdStorage.INTERNET_CONNECTION_PROBLEMS,
					"Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.");
			}

			return;
		}

		/// <summary>
		/// Reports a failure under EvPutCreateKayakoChat, using the job's first parameter as the
		/// request.
		/// </summary>
		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			Console.WriteLine ("Error Handler called createkayakochatcontroller -- start");
			ReplyErrorToUi<EvPutCreateKayakoChat>(item.Parameters[0], exception);
			Console.WriteLine ("Error Handler called createkayakochatcontroller -- end");
		}
		#endregion
	}
}

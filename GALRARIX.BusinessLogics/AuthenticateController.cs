/*
 * Signs a user in with user name and password. The auth service returns tokens, and the refresh
 * token, firm id and login name are written to stored settings. Settings caches and all local chat
 * data are then cleared, and the model goes back to the UI carrying the access token. GetWorkItem
 * makes the job non-cancelable, and ErrorHandler answers a failure with the same reply event type.
 */
using System.Threading.Tasks;
using EventsAndModels;
using Miretra.EventManager;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.LocalStorage;
using GALRARIX.ServiceFacade;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// Класс, описывающий машинку состояний (ха-ха) для авторизации - см описание модели
	/// </summary>
	public class AuthenticateController : ControllerBase, IJobController
	{
		/// <summary>
		/// Non-cancelable, so QueueController neither removes this job in CancelJobs nor drops it
		/// when its view id has been marked dead, and closing the view does not cut a login short.
		/// </summary>
		public override JobQueueItem GetWorkItem(params object[] args)
		{
			var job = base.GetWorkItem(args);
			job.Cancelable = false;
			return job;
		}

		/// <summary>
		/// Запуск проверки наличия и валидности AccessTocken и возможного получения нового
		/// </summary>
        protected override async Task DoWorkAsync(object[] oModel)
        {
	        ModelAuthenticate model = GetModel<ModelAuthenticate> (oModel);

			SqliteConnectionPool.DemoMode = false;
			
			Console.WriteLine("ModelAuthenticate: " + model.UserName);
	        // If either field is empty, the job ends with NotAuthorizedException before any
	        // network call.
	        if (BasicTypesHelper.IsNullOrEmpty(model.UserName) ||
	            BasicTypesHelper.IsNullOrEmpty(model.Password))
	        {
		        throw new NotAuthorizedException ();
	        }

            AccessTokenContract result = await AuthHelper.AuthenticateAsync(model.UserName, model.Password, WebServiceClient.GetHeaders());

            if (result == null)
            {
                throw new ServerErrorException("", ServerErrorCodes.UnknownError.ToInt(), "Нет ответа от сервера аутентификации");
            }

            // The stored entity is read, three fields are changed and it is written back, so other
            // stored settings keep their values. The access token itself is not stored here.
            using (var settingsStorage = new SettingsStorage())
            {
                SettingsEntity settingsEntity = settingsStorage.Get();
                settingsEntity.RefreshToken = result.RefreshToken;
				settingsEntity.FirmId = result.FirmId;
				settingsEntity.LastLoginName = model.UserName;
                settingsStorage.Set(settingsEntity);

                Console.WriteLine("EV-BL: Save settings with refresh token");
            }

			// Caches are cleared only after the new settings are written, and local chat, post and
			// attachment data is wiped, so nothing cached before this login is reused.
			CacheBase<SettingsStorage>.ClearAllCaches ();
			ClearChatCaches ();
			// The helpdesk user is looked up again for this account at its first chat job.
			KayakoUsersController.isSet = false;

            model.AccessToken = result.AccessToken;
            Console.WriteLine("before send to ui");

	        // The four refreshes run as unawaited tasks, so the reply below does not wait for
	        // them. They start only when Persistents already holds an access token.
	        if (!BasicTypesHelper.IsNullOrEmpty (Persistents.AccessToken))
	        {
				new Task (() => InitController.UpdateUserMeasureUnits ()).Start ();
				new Task (() => FirmAccountInfoController.GetFirmAccountInfo (true)).Start ();
				new Task (() => UserInfoController.GetUserInfo (true)).Start ();
				new Task (() => GetSettlementAccountsController.UpdateSettlementAccounts ()).Start ();
	        }
					 
            DebugDumpModelInfo(model);
            ReplyToUI<EvPutAuthenticate>(model);
        }

		/// <summary>
		/// Attachment files are deleted while the attachment table still lists their paths, and
		/// only then is that table cleared. Chat and post tables are cleared around that step.
		/// </summary>
		internal static void ClearChatCaches()
		{
			using (var chat_storage = new ChatStorage ())
			{
				chat_storage.ClearStorage ();
			}

			DeleteAllAttachmentFiles ();

			using (var attach_storage = new AttachmentStorage ())
			{
				attach_storage.ClearStorage ();
			}

			using (var post_storage = new PostStorage ())
			{
				post_storage.ClearStorage ();
			}
		}

		private static void DeleteAllAttachmentFiles()
		{
			List<AttachmentEntity> attachments;

			using (var attach_storage = new AttachmentStorage ())
			{
				attachments = attach_storage.GetAll ();
			}

			if (!attachments.Any ())
				return;

			// Only files still present are deleted: a path whose file or folder is gone, or an
			// empty one, is skipped, so the attachment table is still cleared after this.
			attachments.ForEach (a => { if (File.Exists (a.Path)) File.Delete (a.Path); });
		}

		protected override void ErrorHandler(System.Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutAuthenticate>(item.Parameters[0], exception);
        }
    }
}

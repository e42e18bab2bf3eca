using System.Threading.Tasks;
using EventsAndModels;
using Miretra.EventManager;
using GALRARIX.CommonClasses;
using GALRARIX.ServiceFacade;
using GALRARIX.LocalStorage;
using GALRARIX.Cache;
using System;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// Выход пользователя: сброс токенов и уведомление сервера
	/// </summary>
	public class LogoutController : ControllerBase, IJobController
	{
		public override JobQueueItem GetWorkItem(params object[] args)
		{
			var job = base.GetWorkItem(args);
			// Logout must finish even if its form closes, so it is never cancelled with the view.
			job.Cancelable = false;
			return job;
		}

        protected override async Task DoWorkAsync(object[] oModel)
        {
	        ModelLogout model = GetModel<ModelLogout> (oModel);

	        // Demo mode is read before it is reset, since it decides whether the server is told.
	        bool demoMode = DemoMode ();
			SqliteConnectionPool.DemoMode = false;

	        // A demo session has no server session, so no logout request is sent. The request is
	        // sent while the access token is still held, so that the server ends this session.
	        if (!demoMode)
	        {
	            await LogoutController.Logout();
			}

	        using (var settingsStorage = new SettingsStorage())
	        {
	            SettingsEntity settingsEntity = settingsStorage.Get();

	            // Local tokens are dropped even if the server call failed (LogoutAsync swallows
	            // its errors), so the user is always signed out locally.
	            settingsEntity.RefreshToken = null;
                settingsStorage.Set(settingsEntity);

	            Persistents.AccessToken = null;
	            Persistents.RefreshToken = null;

	            CacheBase<SettingsStorage>.ClearAllCaches();
	        }
         
		    // Makes the chat user be set again at the next sign-in.
		    KayakoUsersController.isSet = false;

			DebugDumpModelInfo(model);
			ReplyToUI<EvPutLogout> (model);
        }

		public static async Task<LogoutContract> Logout()
		{
			return await AuthHelper.LogoutAsync(WebServiceClient.GetHeaders());
        }

		protected override void ErrorHandler(System.Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutLogout>(item.Parameters[0], exception);
        }
    }
}

/*
 * Switches the app into demo mode. It waits for InitController's initialization tasks, turns on
 * SqliteConnectionPool.DemoMode, clears in-memory generic cache storage and overwrites the stored
 * access token. It then replies with EvPutDemoAuthenticate.
 */
using System.Linq;
using System.Threading.Tasks;
using EventsAndModels;
using GALRARIX.CommonClasses;
using GALRARIX.LocalStorage;
using GALRARIX.DataContracts;
using GALRARIX.Cache;
using GALRARIX.DALs;

namespace GALRARIX.BusinessLogics
{
	public class DemoAuthenticateController : ControllerBase, IJobController
	{
		public DemoAuthenticateController()
		{
		}


		public override JobQueueItem GetWorkItem(params object[] args)
		{
			var workItem = base.GetWorkItem(args);
			// Same work item as the base builds, with only Cancelable turned off.
			workItem.Cancelable = false;
			return workItem;
		}


		protected async override Task DoWorkAsync(object[] oModel)
		{
			var model = GetModel<ModelDemoAuthenticate>(oModel);

			//wait for initialization tasks
			foreach (var task in InitController.InitializationTasks)
			{
				// Wait blocks until each task finishes; a faulted initialization task throws here,
				// so demo mode is never switched on.
				task.Wait();
			}

			SqliteConnectionPool.DemoMode = true;
			CacheBase<GenericCacheStorage>.ClearAllInmemory();

			//remove token from ini storage
			Persistents.AccessToken = " ";
			Persistents.AccessTokenExpiration = System.DateTime.MaxValue;

			DebugDumpModelInfo(model);
			ReplyToUI<EvPutDemoAuthenticate>(model, 0, true);
		}


		protected override void ErrorHandler(System.Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutDemoAuthenticate>(item.Parameters[0], exception);
		}

	}
}

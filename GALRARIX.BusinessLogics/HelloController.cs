using Miretra.Logger;

using GALRARIX.ServiceFacade;
using GALRARIX.CommonClasses;

using EventsAndModels;

using System.Threading.Tasks;
using System;


namespace GALRARIX.BusinessLogics
{
	//
	// Handles ReqPutHello event
	//
	public class HelloController : ControllerBase, IJobController
	{
		#region Controller Implementation
		/// <summary>
		/// Handles a hello request; it only checks authentication and echoes the model back.
		/// </summary>
		public HelloController(): base()
		{}

		protected async override Task DoWorkAsync(object [] oModel)
		{
			ModelHello model = GetModel<ModelHello>(oModel);

			// Throws before any reply when the user is not authenticated, so the UI gets the error
			// reply instead.
			EnforceAuthenticated();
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

			return;
		}

		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutHello>(item.Parameters[0], exception);
		}
		#endregion
	}
}

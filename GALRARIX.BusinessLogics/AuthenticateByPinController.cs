/*
 * Checks a PIN sent from the UI against the PIN held in local settings and replies with the
 * result. DoWorkAsync reads the model, calls EnforceAuthenticated, rejects an empty PIN, compares
 * it with the stored value, then sends EvPutAuthenticateByPin. ErrorHandler reports failures
 * through the same event.
 */
using System;
using EventsAndModels;
using System.Threading.Tasks;
using GALRARIX.LocalStorage;

namespace GALRARIX.BusinessLogics
{
	public class AuthenticateByPinController : ControllerBase, IJobController
	{
		public AuthenticateByPinController()
		{
		}

		protected async override Task DoWorkAsync (object[] oModel)
		{
			ModelAuthenticateByPin model = base.GetModel<ModelAuthenticateByPin>(oModel);

			EnforceAuthenticated();
			
			// A null or empty PIN throws here, before the settings storage is opened.
			if (String.IsNullOrEmpty(model.Pin))
			{
				throw new ArgumentException();
			}

			using (SettingsStorage settings = new SettingsStorage())
			{
				SettingsEntity entity = settings.Get();

				// Exact, case-sensitive string comparison against the stored PIN (none set: no match).
				if (model.Pin.Equals(entity.Pin))
				{
					model.IsAuthenticated = true;
				}
				else
				{
					model.IsAuthenticated = false;
				}
			}


			DebugDumpModelInfo(model);
			ReplyToUI<EvPutAuthenticateByPin>(model);
		}

		override protected void ErrorHandler(Exception exception, JobQueueItem item)
		{
			base.ReplyErrorToUi<EvPutAuthenticateByPin>(item.Parameters[0], exception);
		}
	}
}

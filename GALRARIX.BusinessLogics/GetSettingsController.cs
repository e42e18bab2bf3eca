/*
 * Reads the stored settings and sends them to the UI as the settings model.
 */
using GALRARIX.CommonClasses;
using EventsAndModels;
using GALRARIX.LocalStorage;
using System;
using System.Threading.Tasks;

namespace GALRARIX.BusinessLogics
{
	public class GetSettingsController : ControllerBase, IJobController
	{
		#region IJobController implementation
		public GetSettingsController(): base()
		{}

		protected async override Task DoWorkAsync(object [] oModel)
		{
			ModelGetSettings model = GetModel<ModelGetSettings>(oModel);

			using (SettingsStorage st = new SettingsStorage())
			{
				SettingsEntity entity = st.Get();
				// ConvertTo returns a model built from the stored entity that replaces the
				// incoming one. The request and response headers are therefore kept here and put
				// back on it before the reply.
				RequestHeader rh = model.requestHeader;
				ResponseHeader resh = model.responseHeader;
				model = BasicTypesHelper.ConvertTo<ModelGetSettings>(entity);
				model.requestHeader = rh;
				model.responseHeader = resh;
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
			ReplyErrorToUi<EvPutGetSettings>(item.Parameters[0], exception);
		}
		#endregion
	}
}

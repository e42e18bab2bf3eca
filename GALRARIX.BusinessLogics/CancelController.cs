/*
 * Handles a cancel request for one view. It logs whether the view is still open, has
 * QueueController remove and mark cancelled that view's pending cancelable jobs, and echoes the
 * model back as EvPutCancel.
 */
using System;
using System.Threading.Tasks;
using EventsAndModels;
using Miretra.EventManager;
using GALRARIX.CommonClasses;
using Miretra.Logger;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// Класс описывает выполнение запроса на отмену заказов с заданным viewID
	/// </summary>
	public class CancelController : ControllerBase, IJobController
	{
        protected override async Task DoWorkAsync(object[] oModel)
        {
	        var model = GetModel<ModelCancel> (oModel);

	        uint viewId = model.requestHeader.viewID;

			LogManager.AddLogRecord("EV-BL: Cancel viewID {0}, it is {1}", model.requestHeader.viewID, model.ViewAlive?"STILL ALIVE":"DEAD");

	        // Passing !ViewAlive also marks the id dead, so later cancelable requests from that
	        // view are dropped before queuing.
	        QueueController.Instance.CancelJobs(viewId, !model.ViewAlive);

			DebugDumpModelInfo(model);
			ReplyToUI<EvPutCancel> (model);
        }

	    protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutCancel>(item.Parameters [0], exception);
        }
        
	}
}

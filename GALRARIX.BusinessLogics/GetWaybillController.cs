/*
 * Loads one waybill by id into the model and replies to the UI. In demo mode, or when ModelCached
 * reports the request as cached, the waybill is read from GenericCache under WaybillFull.
 * Otherwise GetWaybillDAL fetches it from the server, and it is written to that cache entry before
 * the reply. Waybill starts as null and DataChanged as false, so a cache miss or an empty answer
 * replies with no waybill.
 */
namespace GALRARIX.BusinessLogics
{
    using System;
    using GALRARIX.CommonClasses;
    using EventsAndModels;
    using DALs;
    using GALRARIX.DataContracts;
    using GALRARIX.Cache;
    using System.Threading.Tasks;
    
    /// <summary>
    ///     Формирует запрос к серверу, обарабатывает ответ.
    /// </summary>
    public class GetWaybillController : ControllerBase, IJobController
    {
        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = this.GetModel<ModelGetWaybill>(oModel);

            this.EnforceAuthenticated();

            model.Waybill = null;
            model.responseHeader.DataChanged = false;

            if (this.DemoMode())
            {
                using (var genericCache = new GenericCache())
                {
                    // Demo mode has no server path; only drafts or earlier loads that were put in
                    // the cache can be found.
                    model.Waybill = genericCache.GetValue<WaybillInfo>(GenericEntityType.WaybillFull, model.Id);
                }
            }
            else
            {
                // Проверяем необходимость запроса к серверу
                if (this.ModelCached(model.requestHeader))
                {
                    using (var genericCache = new GenericCache())
                    {
                        model.Waybill = genericCache.GetValue<WaybillInfo>(GenericEntityType.WaybillFull, model.Id);
                    }
                    this.DebugDumpModelInfo(model);
                    ReplyToUI(model); //возвращаем из кэша
                    return;
                }

                var dal = new GetWaybillDAL();

                var request = new GetWaybillRequestContract
                {
                    Id = model.Id,
                };

                var answer = await dal.GetData(request);
                // An answer without WaybillInfo leaves the cache unchanged and Waybill null.
                if (answer != null && answer.WaybillInfo != null)
                {
                    using (var genericCache = new GenericCache())
                    {
                        // Keyed by the requested id, so the next cached request for this id finds
                        // it.
                        genericCache.AddOrUpdateEntry(GenericEntityType.WaybillFull, model.Id, answer.WaybillInfo);
                    }

                    model.Waybill = answer.WaybillInfo;
                }


            }

            this.DebugDumpModelInfo(model);
            ReplyToUI(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // The queued model is returned with the exception under EvPutGetWaybill.
            ReplyErrorToUi<EvPutGetWaybill>(item.Parameters[0], exception);
        }
    }
}

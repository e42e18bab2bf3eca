using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using GALRARIX.Cache;
using EventsAndModels;

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Pages the measure units dictionary, filtered by name or national symbol. The dictionary is
    /// the one InitController keeps under key 1; outside demo mode it is loaded from the server
    /// when it is missing or a forced update is asked for.
    /// </summary>
    public class GetMeasureUnitsController : ControllerBase, IJobController
    {
        public GetMeasureUnitsController()
        {
        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelMeasureUnitsList>(oModel);
            EnforceAuthenticated();

            model.Items = null;
            model.responseHeader.DataChanged = false;

            MeasureUnitsContract units;
            using (var cache = new GenericCache())
            {
                units = cache.GetValue<MeasureUnitsContract>(GenericEntityType.MesuareUnitsDictionary, 1);
            }

            if (!DemoMode() && (units == null || model.requestHeader.forceUpdate))
            {
                units = await InitController.LoadMesuareUnitsDictionary();
                model.responseHeader.DataChanged = true;
            }

            var items = FilterHelper.FilterMeasureUnitsByTextFilter(units?.Items ?? new List<MeasureUnitInfo>(), model.TextFilter);
            model.Items = PagesHelper.GetPages(items, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
            model.TotalPages = PagesHelper.GetTotalPages(items.Count, Persistents.ItemsOnPage);

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetMeasureUnits>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetMeasureUnits>(item.Parameters[0], exception);
        }
    }
}

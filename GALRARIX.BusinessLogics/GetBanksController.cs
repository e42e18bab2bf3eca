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
    /// Pages the banks dictionary, filtered by name, full name or BIK. The dictionary is the one
    /// InitController keeps under key 1; outside demo mode it is loaded from the server when it is
    /// missing or a forced update is asked for.
    /// </summary>
    public class GetBanksController : ControllerBase, IJobController
    {
        public GetBanksController()
        {
        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelBanksList>(oModel);
            EnforceAuthenticated();

            model.Items = null;
            model.responseHeader.DataChanged = false;

            BanksContract banks;
            using (var cache = new GenericCache())
            {
                banks = cache.GetValue<BanksContract>(GenericEntityType.BanksDictionary, 1);
            }

            if (!DemoMode() && (banks == null || model.requestHeader.forceUpdate))
            {
                banks = await InitController.LoadBanksDictionary();
                model.responseHeader.DataChanged = true;
            }

            var items = FilterHelper.FilterBanksByTextFilter(banks?.Items ?? new List<BankInfo>(), model.TextFilter);
            model.Items = PagesHelper.GetPages(items, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
            model.TotalPages = PagesHelper.GetTotalPages(items.Count, Persistents.ItemsOnPage);

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetBanks>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetBanks>(item.Parameters[0], exception);
        }
    }
}

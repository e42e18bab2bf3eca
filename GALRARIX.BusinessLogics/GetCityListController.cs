/*
 * Fetches a city list from the service, filtered by an optional text. The result goes into
 * model.Items and is sent back to the UI; demo mode is refused with NotAllowedInDemoException.
 */
using System;
using System.Threading.Tasks;

using GALRARIX.BusinessLogics;
using GALRARIX.DataContracts;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.ServiceFacade;
using EventsAndModels;

namespace GALRARIX.BusinessLogics
{
    public class GetCityListController : ControllerBase, IJobController
    {
        public GetCityListController()
        { }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelGetCityList>(oModel);

            EnforceAuthenticated();

            // An empty filter is sent as null, so the request carries no filter instead of an
            // empty value.
            if (BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
                model.TextFilter = null;

            // Items is cleared before the demo check, so a throw in demo mode leaves it null.
            model.Items = null;
            if (DemoMode())
                throw new NotAllowedInDemoException();

            {
                var dal = new GetCityListDAL();
                var request = new GetCityListRequestContract
                    {
                        TextFilter = model.TextFilter,
                        Hash = null
                    };

                var result = await dal.GetData(request);

                model.Items = result.Items;
            }

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetCityList>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetCityList>(item.Parameters[0], exception);
        }
    }
}

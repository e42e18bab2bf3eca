/*
 * Searches the streets of one city by text and replies with the matching items. A missing CityCode
 * fails the job. An empty filter is answered with an empty list at once and makes no service call.
 * Only a real search is refused in demo mode.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using GALRARIX.BusinessLogics;
using GALRARIX.DataContracts;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.ServiceFacade;
using EventsAndModels;

namespace GALRARIX.BusinessLogics
{
    public class GetStreetListController : ControllerBase, IJobController
    {
        public GetStreetListController()
        { }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelGetStreetList>(oModel);

            EnforceAuthenticated();

            // Throws ArgumentNullException with no parameter name, before any other check.
            if (BasicTypesHelper.IsNullOrEmpty(model.CityCode))
                throw new ArgumentNullException();

            model.Items = null;

            // This early reply comes before the demo check, so it also works in demo mode.
            if (BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
            {
                model.Items = new List<StreetInfo>();
                DebugDumpModelInfo(model);
                ReplyToUI<EvPutGetStreetList>(model);
                return;
            }

            if (DemoMode())
                throw new NotAllowedInDemoException();

            {
                var dal = new GetStreetListDAL();
                var request = new GetStreetListRequestContract
                    {
                        CityCode = model.CityCode,
                        TextFilter = model.TextFilter,
                    };

                var result = await dal.GetData(request);

                // Whatever list the service returns replaces Items; only the empty-filter path
                // builds a new list itself.
                model.Items = result.Items;
            }

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetStreetList>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetStreetList>(item.Parameters[0], exception);
        }
    }
}

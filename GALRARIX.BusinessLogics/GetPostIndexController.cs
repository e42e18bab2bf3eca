/*
 * Looks up a postal index for an address code with an optional house and building. The optional
 * parts are normalised before the server is asked through GetPostIndexDAL, and the index is
 * returned to the UI in the model.
 */
using System;
using GALRARIX.DataContracts;
using EventsAndModels;
using GALRARIX.DALs;
using GALRARIX.CommonClasses;
using System.Threading.Tasks;
using Miretra.Logger;
using Kayako;

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Возвращает почтовый индекс для указанного адреса.
    /// </summary>
    public class GetPostIndexController : ControllerBase, IJobController
    {
        public GetPostIndexController() { }

        protected override async Task DoWorkAsync(params object[] oModel)
        {
                var query = GetModel<ModelGetPostIndex>(oModel);
                EnforceAuthenticated();
                if (query.Code.IsNullOrEmpty()) throw new ArgumentNullException();
                // Empty house or building strings become null, so the request carries null rather
                // than an empty value for an absent part.
                if (query.House.IsNullOrEmpty()) query.House = null;
                if (query.Building.IsNullOrEmpty()) query.Building = null;
                // An unset building kind defaults to Housing: for example, a model with Code set
                // and BuildingName left at its default goes out with BuildingName.Housing.
                if (query.BuildingName == default(BuildingName)) query.BuildingName = BuildingName.Housing;
                query.PostIndex = null;
                // Demo mode is refused only after the model has been normalised and PostIndex
                // cleared.
                if (DemoMode())
                {
                    throw new NotAllowedInDemoException();
                }

                var dal = new GetPostIndexDAL();
                var request = new GetPostIndexRequestContract() { Code = query.Code, House = query.House, Building = query.Building, BuildingName = query.BuildingName };

                GetPostIndexContract answer =
                    await dal.GetData(request);

                query.PostIndex = answer.PostIndex;
                DebugDumpModelInfo(query);
                ReplyToUI<EvPutGetPostIndex>(query);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetPostIndex>(item.Parameters[0], exception);
        }
    }
}

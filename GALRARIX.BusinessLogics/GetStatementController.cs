/*
 * Loads one statement by Id and replies with it. Demo mode reads the cache only. Otherwise the
 * cache is used when ModelCached accepts the request header, and a DAL load refreshes the cache
 * entry. A null Statement in the reply means nothing was found.
 */
#region

using System;
using System.Threading.Tasks;
using EventsAndModels;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.Cache;
using GALRARIX.DataContracts;

#endregion

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Contains core logic for getting statement
    /// </summary>
    public class GetStatementController : ControllerBase, IJobController
    {
        public GetStatementController()
            : base()
        {

        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelGetStatement>(oModel);

            //EnforceAuthenticated
            EnforceAuthenticated();

            // These are reset first so that every path replies with a defined state; DataChanged
            // is not set to true anywhere in this method.
            model.Statement = null;
            model.responseHeader.DataChanged = false;

            if (DemoMode())
            {
                using (var cache = new GenericCache())
                {
                    model.Statement = cache.GetValue<StatementInfo>(GenericEntityType.Statement, model.Id);
                }
            }
            else
            {
                // When ModelCached is true, the DAL is skipped even if the cache lookup comes back
                // empty.
                if (ModelCached(model.requestHeader))
                {
                    using (var cache = new GenericCache())
                    {
                        model.Statement = cache.GetValue<StatementInfo>(GenericEntityType.Statement, model.Id);
                    }
                }
                else
                {
                    var dal = new GetStatementDAL();
                    var requestContract = new GetStatementRequestContract
                                              {
                                                  Id = model.Id
                                              };

                    //Core call
                    var statementContract = await dal.GetData(requestContract);
                    // Both the contract and its StatementInfo must be present; otherwise Statement
                    // stays null and nothing is cached.
                    if (statementContract != null && statementContract.StatementInfo != null)
                    {
                        using (var cache = new GenericCache())
                        {
                            // The entry is cached under the requested Id, the key
                            // SaveStatementController reads before it recalculates and saves.
                            cache.AddOrUpdateEntry(GenericEntityType.Statement, model.Id, statementContract.StatementInfo);
                        }
                        model.Statement = statementContract.StatementInfo;
                    }
                }
            }

            //wrap up
            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetStatement>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetStatement>(item.Parameters[0], exception);
        }
    }
}

/*
 * Deletes one statement by Id and clears the cached copies. Demo mode only removes the list and
 * detail cache entries. Otherwise the DAL deletes the record first; then the detail entry, all
 * cached statement lists and pages, and the list hashes for three statuses are cleared. Success
 * and failure are both reported through EvPutDeleteStatement.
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
    /// Contains core logic for deleting statement
    /// </summary>
    public class DeleteStatementController : ControllerBase, IJobController
    {
        public DeleteStatementController()
            : base()
        {

        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelDeleteStatement>(oModel);

            //EnforceAuthenticated
            EnforceAuthenticated();

            if (DemoMode())
            {
                using (var cache = new GenericCache())
                {
                    // Demo data lives only in the cache, so removing both the list entry and the
                    // detail entry is the whole deletion.
                    cache.Delete(GenericEntityType.Statements, model.Id);
                    cache.Delete(GenericEntityType.Statement, model.Id);
                }
            }
            else
            {
                var dal = new DeleteStatementDAL();
                var requestContract = new DeleteStatementRequestContract
                {
                    Id = model.Id
                };

                //Core call
                await dal.GetData(requestContract);

                // Invalidation runs after the DAL call, so if the deletion throws, the caches stay
                // as they were and ErrorHandler replies instead.
                using (var cache = new GenericCache())
                {
                    cache.Delete(GenericEntityType.Statement, model.Id);
                    // All cached statement lists are dropped rather than edited, since the deleted
                    // row may appear in any of them.
                    cache.DeleteForType(GenericEntityType.Statements);
                }
                using (var cache = new PageCache())
                {
                    cache.DeleteForType(GenericEntityType.Statements);
                }
                using (var hashesCache = new HashesCache())
                {
                    // Hashes are reset for each of the three list statuses, Pending, Paid and
                    // Overdue, under the StatementIdDesc ordering, matching the resets in
                    // SaveStatementController.
                    hashesCache.Reset(
                        GenericEntityType.StatementInfo,
                        ConversionHelper.ToInt(UnsortedSortingType.StatementIdDesc),
                        ConversionHelper.ToInt(StatementListStatus.Pending));

                    hashesCache.Reset(
                        GenericEntityType.StatementInfo,
                        ConversionHelper.ToInt(UnsortedSortingType.StatementIdDesc),
                        ConversionHelper.ToInt(StatementListStatus.Paid));
                    
                    hashesCache.Reset(
                        GenericEntityType.StatementInfo,
                        ConversionHelper.ToInt(UnsortedSortingType.StatementIdDesc),
                        ConversionHelper.ToInt(StatementListStatus.Overdue));
                }
            }

            //wrap up
            DebugDumpModelInfo(model);
            ReplyToUI<EvPutDeleteStatement>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // Parameters[0] is the original model, so the error reply names the statement the UI
            // asked to delete.
            ReplyErrorToUi<EvPutDeleteStatement>(item.Parameters[0], exception);
        }
    }
}

/*
 * Deletes a waybill and then replies to the UI with the same model. In demo mode no service call
 * is made and only the cached entries for this id are removed. Otherwise DeleteWaybillDAL is
 * called first, and the caches are cleared only after it returns. Failures are turned into an
 * error reply carrying the first queued job parameter.
 */
using System;
using System.Threading.Tasks;

using GALRARIX.BusinessLogics;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.DataContracts;
using GALRARIX.ServiceFacade;
using EventsAndModels;
namespace GALRARIX.BusinessLogics
{
    public class DeleteWaybillController : ControllerBase, IJobController
    {
        public DeleteWaybillController()
        { }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelDeleteWaybill>(oModel);

            EnforceAuthenticated();

            if (DemoMode())
            {
                using (var c = new GenericCache())
                { 
                    // Without a service call, removing both the list entry and the full entry for
                    // model.Id is the whole delete here.
                    c.Delete(GenericEntityType.Waybill, model.Id, 0);
                    c.Delete(GenericEntityType.WaybillFull, model.Id, 0);
                }
            }
            else
            { 
                var dal = new DeleteWaybillDAL();
                var request = new DeleteWaybillRequestContract
                    {
                      Id = model.Id,
                    };

                // The result is not used; if the call throws, control leaves before any cache
                // below is cleared.
                await dal.GetData(request);

                using (var c = new GenericCache())
                {
                    c.Delete(GenericEntityType.WaybillFull, model.Id, 0);

                    #region ClearCashe
                    // The whole Waybill type is cleared rather than one entry, together with its
                    // pages below, so no cached list still holds the deleted waybill.
                    c.DeleteForType(GenericEntityType.Waybill, 0);
                    #endregion
                }

                using (var c = new PageCache())
                {
                   c.DeleteForType(GenericEntityType.Waybill, 0);
                }

                using (var c = new HashesCache())
                { 
                    // Resets the stored hashes of the date-sorted ReceiptWaybill lists in three
                    // statuses; the same three resets follow a successful save.
                    c.Reset(GenericEntityType.ReceiptWaybill, ConversionHelper.ToInt(UnsortedSortingType.Date), ConversionHelper.ToInt(WaybillListStatus.NotSignedWaybills), 0);
                    c.Reset(GenericEntityType.ReceiptWaybill, ConversionHelper.ToInt(UnsortedSortingType.Date), ConversionHelper.ToInt(WaybillListStatus.Canceled), 0);
                    c.Reset(GenericEntityType.ReceiptWaybill, ConversionHelper.ToInt(UnsortedSortingType.Date), ConversionHelper.ToInt(WaybillListStatus.Executed), 0);
                }
            }

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutDeleteWaybill>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // item.Parameters[0] is sent back with the exception under the same event type as a
            // success.
            ReplyErrorToUi<EvPutDeleteWaybill>(item.Parameters[0], exception);
        }
    }
}

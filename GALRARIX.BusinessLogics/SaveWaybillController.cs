/*
 * Saves a waybill. It first normalizes fields and requires firm info. Then it takes the items and
 * NDS totals from the cached full entry with the same Id. In demo mode the result is kept only in
 * the cache, and a new waybill (Id 0) gets a random unused id. Otherwise the cache is updated and
 * the waybill is sent to the service. The returned id is written back, and the list caches and
 * hashes are cleared. GenerateNewWaybillId and UpdateDocItemsParentId serve both paths, and every
 * successful path ends with a reply to the UI.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using GALRARIX.BusinessLogics;
using GALRARIX.Cache;
using GALRARIX.DataContracts;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.ServiceFacade;
using EventsAndModels;
namespace GALRARIX.BusinessLogics
{
    public class SaveWaybillController : ControllerBase, IJobController
    {
        public SaveWaybillController()
        { }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelSaveWaybill>(oModel);
            EnforceAuthenticated();

            // The processed waybill replaces the incoming one, and all later steps work on it.
            model.Waybill = EmptyFieldsHelper.Process(model.Waybill);
            // Firm info is required; a null result stops the save with ObjectNotFoundException.
            var firmInfo = await FirmAccountInfoController.GetFirmAccountInfo();
            if (firmInfo == null)
                throw new ObjectNotFoundException();
            // Invoice number and date are kept only when IsInvoice is set.
            if(!model.Waybill.IsInvoice)
            {
               model.Waybill.NumberInvoice = null;
               model.Waybill.DateInvoice = null;
            }
            // ReasonNumber is kept only for the OwnPower reason.
            if(model.Waybill.WaybillReason != WaybillReason.OwnPower)
            {
                model.Waybill.ReasonNumber = null;
            }

            if (DemoMode())
            {
                using (var c = new GenericCache())
                {
                    // The items come from the cached full entry, not from the incoming model. That
                    // entry must exist, even under Id 0 for a new waybill; otherwise the save
                    // fails here.
                    var waybill = c.GetValue<WaybillInfo>(GenericEntityType.WaybillFull, model.Waybill.Id);
                    if (waybill == null)
                        throw new ObjectNotFoundException();
                    waybill.DocItems = NdsHelper.CalculateDocItemsSums(waybill.DocItems, waybill.IsNds, waybill.NdsMode, true);
                    waybill.Sum = NdsHelper.CalculateDocumentSum(waybill.DocItems);
                    waybill.SumNDS = NdsHelper.CalculateDocumentSumNDS(waybill.DocItems);
                    waybill.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(waybill.DocItems);

                    // The recomputed items and totals replace whatever the model carried, and
                    // IsNds is taken from the cache too.
                    model.Waybill.IsNds    = waybill.IsNds;
                    model.Waybill.DocItems = waybill.DocItems;
                    model.Waybill.Sum      = waybill.Sum;
                    model.Waybill.SumNDS   = waybill.SumNDS;
                    model.Waybill.SumWithNDS = waybill.SumWithNDS;

                    // A new waybill's entry under 0 is removed, and the waybill moves to a fresh
                    // id so the next draft can use 0 again.
                    if (model.Waybill.Id == 0)
                    {
                        c.Delete(GenericEntityType.WaybillFull, 0, 0);
                        model.Waybill.Id = GenerateNewWaybillId();
                    }

                    // Runs after the id is final, so every item points to the id the waybill is
                    // stored under.
                    model.Waybill.DocItems = UpdateDocItemsParentId(model.Waybill.DocItems, model.Waybill.Id);

                    c.AddOrUpdateEntry(GenericEntityType.WaybillFull, model.Waybill.Id, model.Waybill);

                    // The list entry is made from the full entry read back, with DocItems set to
                    // null before it is stored under Waybill.
                    var fullWaybill = c.GetValue<WaybillInfo>(GenericEntityType.WaybillFull, model.Waybill.Id);
                    if (fullWaybill != null)
                    {
                        fullWaybill.DocItems = null;
                        c.AddOrUpdateEntry(GenericEntityType.Waybill, fullWaybill.Id, fullWaybill);
                    }
                }
            }
            else
            {
                using (var c = new GenericCache())
                {
                    // The same recomputation as in demo mode; the id change waits for the service
                    // result.
                    var waybill = c.GetValue<WaybillInfo>(GenericEntityType.WaybillFull, model.Waybill.Id);
                    if (waybill == null)
                        throw new ObjectNotFoundException();
                    waybill.DocItems = NdsHelper.CalculateDocItemsSums(waybill.DocItems, waybill.IsNds, waybill.NdsMode, true);
                    waybill.Sum = NdsHelper.CalculateDocumentSum(waybill.DocItems);
                    waybill.SumNDS = NdsHelper.CalculateDocumentSumNDS(waybill.DocItems);
                    waybill.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(waybill.DocItems);

                    model.Waybill.IsNds    = waybill.IsNds;
                    model.Waybill.DocItems = waybill.DocItems;
                    model.Waybill.Sum      = waybill.Sum;
                    model.Waybill.SumNDS   = waybill.SumNDS;
                    model.Waybill.SumWithNDS = waybill.SumWithNDS;

                    // Stored under the current Id before the call, so a new waybill is still under
                    // 0 here.
                    c.AddOrUpdateEntry(GenericEntityType.WaybillFull, model.Waybill.Id, model.Waybill);
                }

                var dal = new SaveWaybillDAL();
                var request = new SaveWaybillRequestContract
                    {
                        WaybillInfo = model.Waybill,
                    };

                var result = await dal.GetData(request);

                // On a null result no cache is touched, and the reply still goes out with the
                // model as saved above.
                if (result != null)
                {

                    using (var c = new GenericCache())
                    {
                        // For a new waybill, the entry under 0 is dropped and re-added under
                        // result.Id; for example, if the service returns 57, the entry moves from
                        // 0 to 57.
                        if (model.Waybill.Id == 0)
                            c.Delete(GenericEntityType.WaybillFull, 0, 0);
                        model.Waybill.Id = result.Id;
                        model.Waybill.DocItems = UpdateDocItemsParentId(model.Waybill.DocItems, model.Waybill.Id);
                                
                        c.AddOrUpdateEntry(GenericEntityType.WaybillFull, model.Waybill.Id, model.Waybill);

                        // Cached lists, pages and list hashes are cleared below, in the same order
                        // as in a delete.
                        c.DeleteForType(GenericEntityType.Waybill, 0);
                    }

                    using (var c = new PageCache())
                    {
                        c.DeleteForType(GenericEntityType.Waybill, 0);
                    }

                    using (var c = new HashesCache())
                    {
                        c.Reset(GenericEntityType.ReceiptWaybill, ConversionHelper.ToInt(UnsortedSortingType.Date), ConversionHelper.ToInt(WaybillListStatus.NotSignedWaybills), 0);
                        c.Reset(GenericEntityType.ReceiptWaybill, ConversionHelper.ToInt(UnsortedSortingType.Date), ConversionHelper.ToInt(WaybillListStatus.Canceled), 0);
                        c.Reset(GenericEntityType.ReceiptWaybill, ConversionHelper.ToInt(UnsortedSortingType.Date), ConversionHelper.ToInt(WaybillListStatus.Executed), 0);
                    }
                }
            }

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutSaveWaybill>(model);
        }

        private static int GenerateNewWaybillId()
        {
            int newId;
            // The seed is the current tick count cut to int.
            var random = new Random((int)DateTime.Now.Ticks);
            using (var c = new GenericCache())
            { 
                // Ищем, пока не найдем нового Id
                while (true)
                {
                    // Next's upper bound is exclusive, so ids run from 1 to 999999. The loop
                    // repeats while a Waybill list entry already has the id, and ends only when a
                    // free one is drawn.
                    newId = random.Next(1, 1000000);
                    var detail = c.GetValue<WaybillInfo>(GenericEntityType.Waybill, newId);
                    if (detail == null)
                        break;
                }
            }
            return newId;
        }

        private static List<DocItem> UpdateDocItemsParentId(List<DocItem> docItems, int parentId)
        {
            // A null list becomes an empty one, so the model always gets a list back.
            if (docItems == null)
                docItems = new List<DocItem>();

            foreach (var di in docItems)
            {
                di.ParentDocumentId   = parentId;
                di.ParentDocumentType = DocType.WayBill;
            }
            return docItems;
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutSaveWaybill>(item.Parameters[0], exception);
        }
    }
}

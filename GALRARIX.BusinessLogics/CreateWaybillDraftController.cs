/*
 * Builds a new outgoing sale waybill draft and returns it to the UI through the model. DoWorkAsync
 * sets the tax flags from the firm's account info. It names the draft with a local random number
 * in demo mode, or with the server's new-number service otherwise. When a bill id is given,
 * FillModelFromBillInfo copies goods and totals from that bill. The draft is stored in
 * GenericCache under WaybillFull with key 0, its Id, which is the same kind of entry that
 * GetWaybillController reads by id.
 */
namespace GALRARIX.BusinessLogics
{
    using System;
    using GALRARIX.CommonClasses;
    using GALRARIX.DataContracts;
    using GALRARIX.LocalStorage;
    using EventsAndModels;
    using DALs;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using GALRARIX.Cache;

    /// <summary>
    ///     Формирует запрос к серверу, обарабатывает ответ.
    /// </summary>
    public class CreateWaybillDraftController : ControllerBase, IJobController
    {
        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = this.GetModel<ModelCreateWaybillDraft>(oModel);

            this.EnforceAuthenticated();

            // Информация о базовой фирме
            var firmAccountInfo = await FirmAccountInfoController.GetFirmAccountInfo(false);
            // isNDS is true only when the firm's tax systems include OSNO; it picks NdsTop or
            // NdsNone, and a bill copied later replaces both values.
            var isNDS = firmAccountInfo.TaxetionSystem.Contains(TaxetionSystem.OSNO);

            // Id 0 and DocumentBaseId 0 mark an unsaved draft; payment and invoice dates start at
            // DateTime.MinValue.
            var draft = new WaybillInfo
            {
                Id = 0,
                WaybillDate = DateTime.Now,
                DocumentBaseId = 0,
                WaybillStatus = WaybillStatus.WaybillDefault,
                DirectionType = DirectionType.DirectionOutcome,
                DocItems = new List<DocItem>(),
                DatePayment = DateTime.MinValue,
                DateInvoice = DateTime.MinValue,
                WaybillType = WaybillType.Sale,
                IsNds = isNDS,
                NdsMode = isNDS ? NdsMode.NdsTop : NdsMode.NdsNone,
            };

            if (this.DemoMode())
            {
                var r = new Random();
                // The demo name is the current year, a dash and a number from 1 to 999, since Next
                // excludes its upper bound; uniqueness is not checked.
                draft.Name = DateTime.Now.Year + "-" + r.Next(1, 1000);

                if (model.BillId != 0)
                {
                    // In demo mode the bill comes only from the cache; if that returns null,
                    // FillModelFromBillInfo returns at once and the draft stays as built.
                    var bill = GetBillController.GetBillInfoFromCache(model.BillId);
                    FillModelFromBillInfo(draft, bill);
                }

                using (var genericCache = new GenericCache())
                {
                    // The key is draft.Id, which is 0, so each new draft replaces the previous
                    // draft entry in WaybillFull.
                    genericCache.AddOrUpdateEntry(GenericEntityType.WaybillFull, draft.Id, draft);
                }

                model.Waybill = draft;
            }
            else
            {
                var dal = new GetNewNumberDAL();

                var request = new GetNewNumberRequestContract
                {
                    DocType = ConversionHelper.ToInt(DocType.WayBill),
                };

                var answer = await dal.GetData(request);

                // When the server returns no number, model.Waybill is not assigned here, yet the
                // model is still dumped and sent to the UI below.
                if (answer != null)
                {
                    draft.Name = answer.NewNumber;
                    if (model.BillId != 0)
                    {
                        var bill = await GetBillController.GetBillInfo(model.BillId, true);
                        FillModelFromBillInfo(draft, bill);
                    }
                    
                    using (var genericCache = new GenericCache())
                    {
                        genericCache.AddOrUpdateEntry(GenericEntityType.WaybillFull, draft.Id, draft);
                    }

                    model.Waybill = draft;
                }


            }

            this.DebugDumpModelInfo(model);
            ReplyToUI(model);
        }

        /// <summary>
        /// Copies the bill's header fields and only its Good items into the draft, then recomputes
        /// totals; a null draft or bill leaves everything unchanged.
        /// </summary>
        protected void FillModelFromBillInfo(WaybillInfo draft, BillInfo billInfo)
        {
            if (draft == null || billInfo == null)
                return;
            draft.IsNds = billInfo.IsNds;
            draft.BillId = billInfo.Id;
            draft.BillName = billInfo.Name;
            draft.IsNds = billInfo.IsNds;
            draft.ProjectId = billInfo.ProjectId;
            draft.ProjectName = billInfo.ProjectName;
            draft.ProjectNumber = billInfo.ProjectNumber;
            draft.NdsMode = billInfo.NdsMode;
            // ToList builds a new list, but its items are the same objects as in
            // billInfo.DocItems, so the loop below changes them in the bill as well.
            draft.DocItems = billInfo.DocItems.Where(docItem => docItem.Type == DocItemType.Good).ToList();
            foreach (var item in draft.DocItems)
            {
                item.ParentDocumentType = DocType.WayBill;
                item.ParentDocumentId = draft.Id;
                // Parent type, parent id (still 0) and Id 0 make each item refer to the waybill
                // instead of the bill; LocalId is drawn from the list being rewritten.
                item.Id = 0;
                item.LocalId = SaveDocItemController.GetNewLocalId(draft.DocItems);
            }

            // Totals are recomputed only when at least one good was copied; with none, the sum
            // fields keep their defaults.
            if (draft.DocItems.Count > 0)
            {
                draft.DocItems = NdsHelper.CalculateDocItemsSums(draft.DocItems, draft.IsNds, draft.NdsMode, false);
                draft.Sum = NdsHelper.CalculateDocumentSum(draft.DocItems);
                draft.SumNDS = NdsHelper.CalculateDocumentSumNDS(draft.DocItems);
                draft.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(draft.DocItems);
            }
        }
        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // Parameters[0] is the model the job was queued with; it goes back to the UI with the
            // exception under EvPutCreateWaybillDraft.
            ReplyErrorToUi<EvPutCreateWaybillDraft>(item.Parameters[0], exception);
        }
    }
}

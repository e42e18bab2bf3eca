/*
 * Builds a new outgoing statement draft for the UI and caches it under the Statement entry type
 * with Id 0. The firm account sets the VAT defaults. Demo mode then names the draft randomly and
 * reads the source bill from the cache; otherwise the numbering DAL supplies the name and the bill
 * is fetched. When a bill Id is given, FillModelFromBillInfo copies the bill's project, VAT
 * settings and service items and recalculates the sums. The model goes back through ReplyToUI, and
 * failures go through ErrorHandler with the original model.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EventsAndModels;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.DataContracts;

#endregion

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Contains core logic for creating a new statement
    /// </summary>
    public class CreateStatementDraftController : ControllerBase, IJobController
    {
        public CreateStatementDraftController()
            : base()
        {
        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var modelCreateStatementDraft = GetModel<ModelCreateStatementDraft>(oModel);

            //EnforceAuthenticated
            EnforceAuthenticated();

            var firmAccount = await FirmAccountInfoController.GetFirmAccountInfo(false);

            var statementDraft = new StatementInfo
            {
                Id = 0,
                StatementDate = DateTime.Now,
                DocumentBaseId = 0,
                StatementStatus = StatementStatus.StatementDefault,
                StatementType = StatementType.StatementOutcome,
                DatePayment = DateTime.MinValue,
                DateInvoice = DateTime.MinValue,
                DocItems = new List<DocItem>()
            };

            // VAT is on by default, priced inside the amounts, only for firms whose taxation
            // systems include OSNO; any other firm gets NdsNone. A bill copied in below overrides
            // both settings.
            var isNDS = firmAccount.TaxetionSystem.Contains(TaxetionSystem.OSNO);
            statementDraft.IsNds = isNDS;
            statementDraft.NdsMode = isNDS ? NdsMode.NdsInside : NdsMode.NdsNone;

            if (DemoMode())
            {
                //---generate statement name
                var random = new Random();
                // Demo names are the current year, a dash and a random number from 1 to 999; for
                // example, a draw of 417 gives the year followed by -417.
                statementDraft.Name = DateTime.Now.Year + "-" + random.Next(1, 1000);
                //---

                //add fields from bill with Id = modelCreateStatementDraft.BillId
                if (modelCreateStatementDraft.BillId != 0)
                {
                    var billInfo = GetBillController.GetBillInfoFromCache(modelCreateStatementDraft.BillId);
                    FillModelFromBillInfo(statementDraft, billInfo);
                }
                //---

                using (var cache = new GenericCache())
                {
                    // Id is still 0 here, so the draft sits under key 0. SaveStatementController
                    // later reads that entry by the model Id and removes key 0 once a real Id
                    // exists, so a new statement can be saved only after this draft is cached.
                    cache.AddOrUpdateEntry(GenericEntityType.Statement, statementDraft.Id, statementDraft);
                }
                modelCreateStatementDraft.Statement = statementDraft;

            }
            else
            {
                var dal = new GetNewNumberDAL();
                var requestContract = new GetNewNumberRequestContract { DocType = ConversionHelper.ToInt(DocType.Statement) };
                var newNumberContract = await dal.GetData(requestContract);

                // When the DAL returns null, nothing is cached and the model's Statement is left
                // as it came in, but the reply below is still sent.
                if (newNumberContract != null)
                {
                    statementDraft.Name = newNumberContract.NewNumber;

                    //add fields from bill with Id = modelCreateStatementDraft.BillId
                    if (modelCreateStatementDraft.BillId != 0)
                    {
                        // A null bill leaves the draft unchanged, because FillModelFromBillInfo
                        // returns early on null.
                        var billInfo = await GetBillController.GetBillInfo(modelCreateStatementDraft.BillId, true);
                        FillModelFromBillInfo(statementDraft, billInfo);
                    }
                    //---

                    using (var cache = new GenericCache())
                    {
                        cache.AddOrUpdateEntry(GenericEntityType.Statement, statementDraft.Id, statementDraft);
                    }
                    modelCreateStatementDraft.Statement = statementDraft;
                }
            }

            //wrap up
            DebugDumpModelInfo(modelCreateStatementDraft);
            ReplyToUI<EvPutCreateStatementDraft>(modelCreateStatementDraft);
        }

        /// <summary>
        /// Copies the bill's fields into the draft and keeps only its service items; it does
        /// nothing when either argument is null.
        /// </summary>
        protected void FillModelFromBillInfo(StatementInfo draft, BillInfo billInfo)
        {
            if (draft == null
                || billInfo == null)
            {
                return;
            }

            draft.BillId = billInfo.Id;
            draft.BillName = billInfo.Name;
            draft.IsNds = billInfo.IsNds;
            draft.ProjectId = billInfo.ProjectId;
            draft.ProjectName = billInfo.ProjectName;
            draft.ProjectNumber = billInfo.ProjectNumber;
            draft.IsNds = billInfo.IsNds;
            draft.NdsMode = billInfo.NdsMode;
            // ToList builds a new list, but the items are the bill's own DocItem objects, so the
            // resets below also change them on billInfo.
            draft.DocItems =
                billInfo.DocItems.Where(docItem => docItem.Type == DocItemType.Service)
                        .ToList();
            //update DocIiem fields : ParentDocumentType, ParentDocumentId, Id, LocalId
            foreach (var docItem in draft.DocItems)
            {
                docItem.ParentDocumentType = DocType.Statement;
                docItem.ParentDocumentId = draft.Id;
                // Id drops to 0 so each item counts as new, and LocalId is taken from
                // draft.DocItems, the same list being rewritten.
                docItem.Id = 0;
                docItem.LocalId = SaveDocItemController.GetNewLocalId(draft.DocItems);
            }
            //calculate sums
            if (draft.DocItems.Count > 0)
            {
                // Sums are recalculated with the draft's VAT mode, which by now is the bill's.
                // With no service items, the sum fields keep their defaults.
                draft.DocItems = NdsHelper.CalculateDocItemsSums(draft.DocItems,
                                                                 draft.IsNds,
                                                                 draft.NdsMode,
                                                                 false);
                draft.Sum = NdsHelper.CalculateDocumentSum(draft.DocItems);
                draft.SumNDS = NdsHelper.CalculateDocumentSumNDS(draft.DocItems);
                draft.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(draft.DocItems);
            }
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // Parameters[0] is the model passed to DoWorkAsync, so the error reply reaches the
            // same UI request.
            ReplyErrorToUi<EvPutCreateStatementDraft>(item.Parameters[0], exception);
        }
    }
}

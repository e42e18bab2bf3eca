/*
 * Saves a statement the UI edited and recalculates its VAT sums from the copy kept in the cache.
 * Both modes require a cached entry under the statement's Id, as placed by the draft or get
 * controllers, and take the item list and sums from that entry rather than from the incoming
 * model. Demo mode assigns a random unused Id and writes both the detail and the list cache
 * entries. Otherwise the DAL stores the statement, its returned Id replaces a draft's 0, and every
 * cached statement list and status hash is cleared. The updated model is then sent back to the UI.
 */
#region

using System;
using System.Collections.Generic;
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
    /// Contains core logic for saving statement
    /// </summary>
    public class SaveStatementController : ControllerBase, IJobController
    {
        public SaveStatementController()
            : base()
        {

        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelSaveStatement>(oModel);

            //EnforceAuthenticated
            EnforceAuthenticated();

            // Empty-field processing runs before anything reads the model, so the later checks see
            // the processed statement.
            model.Statement = EmptyFieldsHelper.Process(model.Statement);
            var firmAccount = await FirmAccountInfoController.GetFirmAccountInfo(false);

            if (firmAccount == null)
            {
                // Saving stops here when no firm account is returned; only its presence is
                // checked.
                throw new ObjectNotFoundException();
            }

            // The invoice number and date are kept only when the statement is marked as an
            // invoice.
            if (!model.Statement.IsInvoice)
            {
                //clear fields NumberInvoice, DateInvoice
                model.Statement.NumberInvoice = null;
                model.Statement.DateInvoice = null;
            }

            if (DemoMode())
            {
                using (var cache = new GenericCache())
                {
                    //расчитываем суммы и обновляем кэш
                    var statement = cache.GetValue<StatementInfo>(GenericEntityType.Statement, model.Statement.Id);
                    // A new statement can only be saved after CreateStatementDraftController has
                    // cached its draft under Id 0; without that entry this throws.
                    if (statement == null)
                    {
                        throw new ObjectNotFoundException();
                    }

                    //---
                    statement.DocItems = NdsHelper.CalculateDocItemsSums(statement.DocItems,
                                                                          statement.IsNds,
                                                                          statement.NdsMode,
                                                                          true);

                    statement.Sum = NdsHelper.CalculateDocumentSum(statement.DocItems);
                    statement.SumNDS = NdsHelper.CalculateDocumentSumNDS(statement.DocItems);
                    statement.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(statement.DocItems);

                    //заполняем полученные суммы в model
                    model.Statement.IsNds = statement.IsNds;
                    model.Statement.DocItems = statement.DocItems;
                    model.Statement.Sum = statement.Sum;
                    model.Statement.SumNDS = statement.SumNDS;
                    model.Statement.SumWithNDS = statement.SumWithNDS;
                    //---

                    if (model.Statement.Id == 0)
                    {
                        // The draft placeholder at key 0 is removed, so no entry is left under 0
                        // once the statement moves to its new Id.
                        cache.Delete(GenericEntityType.Statement, 0);
                        model.Statement.Id = GenerateNewStatementId();
                    }
                    // Items are pointed at the final Id, so their ParentDocumentId matches the key
                    // they are cached under.
                    model.Statement.DocItems = UpdateDocItemsParentId(model.Statement.DocItems, model.Statement.Id);
                    cache.AddOrUpdateEntry(GenericEntityType.Statement, model.Statement.Id, model.Statement);

                    //обновление записи в списке документов in Cache
                    var cachedDocument = cache.GetValue<StatementInfo>(GenericEntityType.Statement, model.Statement.Id);
                    // The list entry is the same statement without items. It is stored under
                    // Statements, the list type, which is what GenerateNewStatementId checks for collisions.
                    if (cachedDocument != null)
                    {
                        cachedDocument.DocItems = null;

                        cache.AddOrUpdateEntry(GenericEntityType.Statements, cachedDocument.Id, cachedDocument);
                    }
                }
            }
            else
            {
                //расчитываем суммы и обновляем кэш
                using (var cache = new GenericCache())
                {
                    // As in demo mode, an entry for this Id must already be cached, or the save
                    // throws before the DAL is called.
                    var statement = cache.GetValue<StatementInfo>(GenericEntityType.Statement, model.Statement.Id);
                    if (statement == null)
                    {
                        throw new ObjectNotFoundException();
                    }

                    //---
                    statement.DocItems = NdsHelper.CalculateDocItemsSums(statement.DocItems,
                                                                          statement.IsNds,
                                                                          statement.NdsMode,
                                                                          true);

                    statement.Sum = NdsHelper.CalculateDocumentSum(statement.DocItems);
                    statement.SumNDS = NdsHelper.CalculateDocumentSumNDS(statement.DocItems);
                    statement.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(statement.DocItems);

                    //заполняем полученные суммы в model
                    model.Statement.IsNds = statement.IsNds;
                    model.Statement.DocItems = statement.DocItems;
                    model.Statement.Sum = statement.Sum;
                    model.Statement.SumNDS = statement.SumNDS;
                    model.Statement.SumWithNDS = statement.SumWithNDS;
                    //---

                    cache.AddOrUpdateEntry(GenericEntityType.Statement, model.Statement.Id, model.Statement);
                }

                var dal = new SaveStatementDAL();
                var requestContract = new SaveStatementRequestContract { StatementInfo = model.Statement };
                var statementContract = await dal.GetData(requestContract);

                // A null contract leaves the cache as it was written above and skips all list
                // invalidation.
                if (statementContract != null)
                {
                    using (var cache = new GenericCache())
                    {
                        if (model.Statement.Id == 0)
                        {
                            // For a new statement, the key-0 draft is dropped before the Id from
                            // the DAL is written into the model.
                            cache.Delete(GenericEntityType.Statement, 0);
                        }
                        model.Statement.Id = statementContract.Id;
                        model.Statement.DocItems = UpdateDocItemsParentId(model.Statement.DocItems, model.Statement.Id);
                        cache.AddOrUpdateEntry(GenericEntityType.Statement, model.Statement.Id, model.Statement);

                        //invalidate cache for statements list
                        cache.DeleteForType(GenericEntityType.Statements);
                    }
                    using (var cache = new PageCache())
                    {
                        //invalidate cache for statements list
                        cache.DeleteForType(GenericEntityType.Statements);
                    }
                    using (var hashesCache = new HashesCache())
                    {
                        // The same three list-status hashes that DeleteStatementController resets
                        // are reset here, so saving and deleting both leave the status lists to be
                        // rebuilt.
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
            }

            //wrap up
            DebugDumpModelInfo(model);
            ReplyToUI<EvPutSaveStatement>(model);
        }

        /// <summary>
        /// Draws Ids from 1 to 999999 and retries until no list entry under Statements has that Id.
        /// The generator is seeded from the clock ticks cast to int, so the collision check is what
        /// keeps the chosen Id unused.
        /// </summary>
        private static int GenerateNewStatementId()
        {
            int result;
            var random = new Random((int) DateTime.Now.Ticks);
            using (var cache = new GenericCache())
            {
                while (true)
                {
                    //generate id
                    result = random.Next(1, 1000000);
                    //check if document with this Id is present in the cache
                    var statementWithTheSameId = cache.GetValue<StatementInfo>(GenericEntityType.Statements, result);
                    if (statementWithTheSameId == null)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sets each item's parent to the given Id and the statement document type. A null list
        /// becomes an empty one, so callers always get a list back.
        /// </summary>
        private static List<DocItem> UpdateDocItemsParentId(List<DocItem> docItems, int parentId)
        {
            if (docItems == null)
            {
                docItems = new List<DocItem>();
            }
            foreach (var docItem in docItems)
            {
                docItem.ParentDocumentId = parentId;
                docItem.ParentDocumentType = DocType.Statement;
            }
            return docItems;
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // Parameters[0] is the original model, so the error reply carries the statement the UI
            // tried to save.
            ReplyErrorToUi<EvPutSaveStatement>(item.Parameters[0], exception);
        }
    }
}

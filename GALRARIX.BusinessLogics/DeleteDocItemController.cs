/*
 * Removes one line item, chosen by its LocalId, from a waybill, statement or bill held in the
 * generic cache. It then recomputes the document's three totals from the remaining items and
 * writes the document back under the same key. DoWorkAsync picks the cache entry type by DocType,
 * calls DeleteDocItem, and copies the totals and item list onto the model, so the same object goes
 * back to the UI in the reply event. ErrorHandler answers a failed job with an error reply of the
 * same event type, built from the first job parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EventsAndModels;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;

namespace GALRARIX.BusinessLogics
{
	public class DeleteDocItemController : ControllerBase, IJobController
	{
		protected override async Task DoWorkAsync(object[] oModel)
		{
			var m = GetModel<ModelDeleteDocItem>(oModel);

			using (var cache = new GenericCache())
			{
				// Invoice and BILL_EXPENDITURE do no cache work, so the reply carries the model as
				// received; UnknownDocType throws, and the job is answered through ErrorHandler.
				switch (m.DocType)
				{
					case DocType.WayBill:
						{
							var waybill = cache.GetValue<WaybillInfo>(GenericEntityType.WaybillFull, m.DocId);

							if (waybill == null)
								throw new ObjectNotFoundException();

							waybill.DocItems = DeleteDocItem(waybill.DocItems, m.LocalId);
							// Totals are recomputed after the removal, and before the entry is
							// written, so the stored sums match the trimmed list.
							waybill.Sum = NdsHelper.CalculateDocumentSum(waybill.DocItems);
							waybill.SumNDS = NdsHelper.CalculateDocumentSumNDS(waybill.DocItems);
							waybill.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(waybill.DocItems);
							cache.AddOrUpdateEntry(GenericEntityType.WaybillFull, m.DocId, waybill);

							m.Sum = waybill.Sum;
							m.SumNDS = waybill.SumNDS;
							m.SumWithNDS = waybill.SumWithNDS;
							m.Items = waybill.DocItems;
							break;
						}

					case DocType.Invoice:
						break;

					case DocType.Statement:
						{
							var statement = cache.GetValue<StatementInfo>(GenericEntityType.Statement, m.DocId);

							if (statement == null)
								throw new ObjectNotFoundException();

							statement.DocItems = DeleteDocItem(statement.DocItems, m.LocalId);
							statement.Sum = NdsHelper.CalculateDocumentSum(statement.DocItems);
							statement.SumNDS = NdsHelper.CalculateDocumentSumNDS(statement.DocItems);
							statement.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(statement.DocItems);
							cache.AddOrUpdateEntry(GenericEntityType.Statement, m.DocId, statement);

							m.Sum = statement.Sum;
							m.SumNDS = statement.SumNDS;
							m.SumWithNDS = statement.SumWithNDS;
							m.Items = statement.DocItems;
							break;
						}

					case DocType.Bill:
						{
							var bill = cache.GetValue<BillInfo>(GenericEntityType.Bill, m.DocId);

							if (bill == null)
								throw new ObjectNotFoundException();

							bill.DocItems = DeleteDocItem(bill.DocItems, m.LocalId);
							bill.Sum = NdsHelper.CalculateDocumentSum(bill.DocItems);
							bill.SumNDS = NdsHelper.CalculateDocumentSumNDS(bill.DocItems);
							bill.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(bill.DocItems);
							cache.AddOrUpdateEntry(GenericEntityType.Bill, m.DocId, bill);

							m.Sum = bill.Sum;
							m.SumNDS = bill.SumNDS;
							m.SumWithNDS = bill.SumWithNDS;
							m.Items = bill.DocItems;
							break;
						}

					case DocType.BILL_EXPENDITURE:
						break;

					case DocType.UnknownDocType:
						throw new ObjectNotFoundException();
				}
			}

			DebugDumpModelInfo(m);
			ReplyToUI<EvPutDeleteDocItem>(m);
		}

        private static List<DocItem> DeleteDocItem(List<DocItem> docItems, int localId)
        {
            if (docItems == null)
                docItems = new List<DocItem>();

            // Only the first item with a matching LocalId is removed. If none matches, the list
            // comes back unchanged. A null list becomes an empty one, so the total calculations
            // still receive a list.
            var oldItem = docItems.FirstOrDefault(item => item.LocalId == localId);
            if (oldItem != null)
                docItems.Remove(oldItem);

            return docItems;
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutDeleteDocItem>(item.Parameters[0], exception);
		}
	}
}

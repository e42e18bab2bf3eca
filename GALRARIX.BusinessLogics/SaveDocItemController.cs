/*
 * Adds or replaces one line item in a waybill, statement or bill held in the generic cache, then
 * recalculates per-item sums and document totals and stores the document back. DoWorkAsync checks
 * that the user is authenticated and that an item is present, and normalizes the item. It loads
 * the document by DocType, merges the item through AddOrUpdateDocItem, and copies totals and items
 * onto the model for the reply event. When GetFirmAccountInfo returns null, the cache is not
 * touched and the model is sent back as it stands. ErrorHandler replies with an error event of the
 * same type.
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
	public class SaveDocItemController : ControllerBase, IJobController
	{
		protected override async Task DoWorkAsync(object[] oModel)
		{
			var m = GetModel<ModelSaveDocItem>(oModel);

			EnforceAuthenticated();

			if (m.DocItem == null)
				throw new ArgumentNullException();

			m.DocItem = EmptyFieldsHelper.Process(m.DocItem);

			var accountInfo = await FirmAccountInfoController.GetFirmAccountInfo(false);

			if (accountInfo != null)
			{
				using (var cache = new GenericCache())
				{
					switch (m.DocType)
					{
						case DocType.WayBill:
							{
								var waybill = cache.GetValue<WaybillInfo>(GenericEntityType.WaybillFull, m.DocId);

								if (waybill == null)
									throw new ObjectNotFoundException();

								waybill.DocItems = AddOrUpdateDocItem(waybill.DocItems, m.DocItem, m.DocId, m.DocType);
								// Per-item sums are recomputed first, using the document's IsNds
								// and NdsMode, because the three document totals below are summed
								// from those item values.
								waybill.DocItems = NdsHelper.CalculateDocItemsSums(waybill.DocItems, waybill.IsNds, waybill.NdsMode, true);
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

								statement.DocItems = AddOrUpdateDocItem(statement.DocItems, m.DocItem, m.DocId, m.DocType);
								statement.DocItems = NdsHelper.CalculateDocItemsSums(statement.DocItems, statement.IsNds, statement.NdsMode, true);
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

								bill.DocItems = AddOrUpdateDocItem(bill.DocItems, m.DocItem, m.DocId, m.DocType);
								bill.DocItems = NdsHelper.CalculateDocItemsSums(bill.DocItems, bill.IsNds, bill.NdsMode, true);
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
			}

			DebugDumpModelInfo(m);
			ReplyToUI<EvPutSaveDocItem>(m);
		}

		public static int GetNewLocalId(IReadOnlyCollection<DocItem> docItems)
		{
			// New ids continue after the highest existing id, not after the count: LocalIds 1, 4
			// and 2 give 5, and a null or empty list gives 1.
			return docItems == null || docItems.Count == 0 ? 1 : docItems.Select(docItem => docItem.LocalId).Max() + 1;
		}

		private static List<DocItem> AddOrUpdateDocItem(List<DocItem> docItems, DocItem docItem, int parentDocId, DocType parentDocType)
		{
			if (docItems == null)
				docItems = new List<DocItem>();

			// The parent id and type are set on the incoming item, new or replacing, before it is
			// placed in the list.
			docItem.ParentDocumentId = parentDocId;
			docItem.ParentDocumentType = parentDocType;

			// A LocalId of 0 marks a new item, which gets the next free id and is appended to the
			// end.
			if (docItem.LocalId == 0)
			{
				docItem.LocalId = GetNewLocalId(docItems);
				docItems.Add(docItem);
			}
			else
			{
				var oldItem = docItems.FirstOrDefault(item => item.LocalId == docItem.LocalId);
				if (oldItem != null)
				{
					// The replacement takes the old item's position, so with items 1, 2 and 3 an
					// update of 2 stays second. A nonzero id with no match is appended and keeps
					// its id.
					var index = docItems.IndexOf(oldItem);
					docItems.Remove(oldItem);
					docItems.Insert(index, docItem);
				}
				else
				    docItems.Add(docItem);
			}
			return docItems;
		}

		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutSaveDocItem>(item.Parameters[0], exception);
		}
	}
}

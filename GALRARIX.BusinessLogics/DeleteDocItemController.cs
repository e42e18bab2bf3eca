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
	/// <summary>
	/// Job that removes one line item from a cached waybill, act or bill and recomputes the
	/// document totals.
	/// </summary>
	public class DeleteDocItemController : ControllerBase, IJobController
	{
		protected override async Task DoWorkAsync(object[] oModel)
		{
			var m = GetModel<ModelDeleteDocItem>(oModel);

			// Unlike saving, this job does not check authentication or account info first.
			using (var cache = new GenericCache())
			{
				switch (m.DocType)
				{
					case DocType.WayBill:
						{
							var wm = cache.GetValue<WaybillInfo>(GenericEntityType.WaybillFull, m.DocId);

							if (wm == null)
								throw new ObjectNotFoundException();

							wm.DocItems = DeleteDocItem(wm.DocItems, m.LocalId);
							// Item sums are not recalculated here because removing a line leaves
							// the others unchanged; only the document totals are.
							wm.Sum = NdsHelper.CalculateDocumentSum(wm.DocItems);
							wm.SumNDS = NdsHelper.CalculateDocumentSumNDS(wm.DocItems);
							wm.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(wm.DocItems);
							cache.AddOrUpdateEntry(GenericEntityType.WaybillFull, m.DocId, wm);

							m.Sum = wm.Sum;
							m.SumNDS = wm.SumNDS;
							m.SumWithNDS = wm.SumWithNDS;
							m.Items = wm.DocItems;
							break;
						}

					case DocType.Invoice:
						break;

					case DocType.Statement:
						{
							var am = cache.GetValue<StatementInfo>(GenericEntityType.Statement, m.DocId);

							if (am == null)
								throw new ObjectNotFoundException();

							am.DocItems = DeleteDocItem(am.DocItems, m.LocalId);
							am.Sum = NdsHelper.CalculateDocumentSum(am.DocItems);
							am.SumNDS = NdsHelper.CalculateDocumentSumNDS(am.DocItems);
							am.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(am.DocItems);
							cache.AddOrUpdateEntry(GenericEntityType.Statement, m.DocId, am);

							m.Sum = am.Sum;
							m.SumNDS = am.SumNDS;
							m.SumWithNDS = am.SumWithNDS;
							m.Items = am.DocItems;
							break;
						}

					case DocType.Bill:
						{
							var bm = cache.GetValue<BillInfo>(GenericEntityType.Bill, m.DocId);

							if (bm == null)
								throw new ObjectNotFoundException();

							bm.DocItems = DeleteDocItem(bm.DocItems, m.LocalId);
							bm.Sum = NdsHelper.CalculateDocumentSum(bm.DocItems);
							bm.SumNDS = NdsHelper.CalculateDocumentSumNDS(bm.DocItems);
							bm.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS(bm.DocItems);
							cache.AddOrUpdateEntry(GenericEntityType.Bill, m.DocId, bm);

							m.Sum = bm.Sum;
							m.SumNDS = bm.SumNDS;
							m.SumWithNDS = bm.SumWithNDS;
							m.Items = bm.DocItems;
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

        /// <summary>
        /// Removes the item with the given LocalId; an unknown id or a null list is not an error
        /// and yields the list unchanged or empty.
        /// </summary>
        private static List<DocItem> DeleteDocItem(List<DocItem> docItems, int localId)
        {
            if (docItems == null)
                docItems = new List<DocItem>();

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

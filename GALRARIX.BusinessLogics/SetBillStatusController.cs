/*
 * Changes one bill's payment status and sends the model back as EvPutSetBillStatus. In demo mode
 * only the locally stored list entry and bill entry are edited. Otherwise the server is told
 * first. Then the cached bill is updated, and the cached bill list and its pages are dropped. The
 * stored hashes for the three list filters are reset, so the next list request reloads.
 */
using System;
using System.Threading.Tasks;
using Miretra.Logger;
using EventsAndModels;
using GALRARIX.Cache;
using GALRARIX.DataContracts;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;

namespace GALRARIX.BusinessLogics
{
	public class SetBillStatusController : ControllerBase, IJobController
	{
		public SetBillStatusController ()
		{
		}

		protected async override Task DoWorkAsync (params object[] oModel)
		{
			var model = GetModel<ModelSetBillStatus>(oModel);
			EnforceAuthenticated ();
			if (DemoMode ()) {
				using (var cache = new GenericCache()) {
					// A missing entry is skipped, not created; the list entry and the bill entry
					// are looked up separately under the same DocId.
					var billInfo = cache.GetValue<BillInfo>(GenericEntityType.BillList, model.DocId, 0);
					if (billInfo != null) {
						billInfo.PaymentStatus = model.PaymentStatus;
						cache.AddOrUpdateEntry<BillInfo>(GenericEntityType.BillList, model.DocId, billInfo);
					}
					billInfo = cache.GetValue<BillInfo>(GenericEntityType.Bill, model.DocId, 0);
					if (billInfo != null) {
						billInfo.PaymentStatus = model.PaymentStatus;
						cache.AddOrUpdateEntry<BillInfo>(GenericEntityType.Bill, model.DocId, billInfo);
					}

				}
			} else {
				var dal = new SetBillStatusDAL ();
				SetBillStatusRequestContract request = new SetBillStatusRequestContract { 
						Id = model.DocId, 
						PaymentStatus = ConversionHelper.ToInt<BillPaymentStatus>(model.PaymentStatus) 
				};
				// The reply is not read, and the cache is touched only after this call returns, so
				// if it throws no cached entry changes.
				await dal.GetData (request);

				using (var cache = new GenericCache()) {
					var billInfo = cache.GetValue<BillInfo>(GenericEntityType.Bill, model.DocId, 0);
					if (billInfo != null) {
						billInfo.PaymentStatus = model.PaymentStatus;
						cache.AddOrUpdateEntry<BillInfo>(GenericEntityType.Bill, model.DocId, billInfo);
					}

					// The list entries and their pages are removed instead of edited, so the next
					// list request cannot mix old and new statuses.
					cache.DeleteForType(GenericEntityType.BillList, 0);
				}
				using (var cache = new PageCache()) {
					cache.DeleteForType(GenericEntityType.BillList, 0);
				}
				using (var cache = new HashesCache()) {
					// One reset is made per list filter (all, paid and not paid), each with the
					// neutral sort key, covering the three filters used in this code.
					cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.DontCare), ConversionHelper.ToInt<BillListStatus>(BillListStatus.AllBills), 0);
					cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.DontCare), ConversionHelper.ToInt<BillListStatus>(BillListStatus.PaidBills), 0);
					cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.DontCare), ConversionHelper.ToInt<BillListStatus>(BillListStatus.NotPaidBills), 0);
				}
			}

			DebugDumpModelInfo (model);
			ReplyToUI<EvPutSetBillStatus>(model);
		}

		protected override void ErrorHandler (Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutSetBillStatus> (item.Parameters [0], exception);

		}
	}
}

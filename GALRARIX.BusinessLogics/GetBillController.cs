/*
 * Returns one bill to the UI by id. In demo mode the bill is read from the generic cache only.
 * Otherwise GetBillInfo reads the cache first and falls back to the get-bill DAL, skipping the
 * cache when ModelCached reports false for the request header. DataChanged is set to false and not
 * changed afterwards.
 */
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using GALRARIX.Cache;
using GALRARIX.DataContracts;
using GALRARIX.DALs;
using EventsAndModels;


namespace GALRARIX.BusinessLogics
{
	public class GetBillController : ControllerBase, IJobController
	{
		public GetBillController ()
		{
		}

		protected override async Task DoWorkAsync (object[] oModel)
		{
			var model = GetModel<ModelGetBill> (oModel);

			EnforceAuthenticated ();

			model.Bill = null;
			model.responseHeader.DataChanged = false;
			
			if (DemoMode()) {
				model.Bill = GetBillInfoFromCache (model.Id);
			} else {
				if (!ModelCached (model.requestHeader)) {
					model.Bill = await GetBillInfo (model.Id, true);
				} else {
					model.Bill = await GetBillInfo (model.Id);
				}
			}

			DebugDumpModelInfo (model);

			ReplyToUI<EvPutGetBill> (model);
		}

		/// <summary>
		/// Checks the Bill cache entry unless forceLoad is true. On a miss or a forced load it
		/// calls the DAL and stores the loaded bill under its own Id. A null DAL response leaves
		/// the result null and caches nothing.
		/// </summary>
		public static async Task<BillInfo> GetBillInfo (int billId, bool forceLoad = false)
		{
			BillInfo result = null;

			using (GenericCache cache = new GenericCache ()) {
				if (!forceLoad) {
					result = cache.GetValue<BillInfo> (GenericEntityType.Bill, billId);
				}
			}

			if (result == null) {
				GetBillDAL dal = new GetBillDAL ();
				GetBillRequestContract request = new GetBillRequestContract ();
				request.Id = billId;

				GetBillContract response = await dal.GetData (request);

				if (response != null) {
					result = response.BillInfo;
					using (GenericCache cache = new GenericCache ()) {
						cache.AddOrUpdateEntry (GenericEntityType.Bill, result.Id, result);
					}
				}
			}

			return result;
		}

		public static BillInfo GetBillInfoFromCache (int BillId)
		{
			using (GenericCache cache = new GenericCache ()) {
				return cache.GetValue<BillInfo> (GenericEntityType.Bill, BillId);
			}
		}

		protected override void ErrorHandler (System.Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutGetBill> (item.Parameters [0], exception);
		}
	}
}

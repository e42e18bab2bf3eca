/*
 * Deletes one bill by id and replies to the UI with the same model. In demo mode only the bill's
 * own Bill and BillList cache entries are dropped. Otherwise the delete DAL runs first. Then the
 * bill's cache entry, every cached bill list in the generic and page caches, and the list hashes
 * are cleared, so later list requests reload.
 */
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using GALRARIX.Cache;
using GALRARIX.DataContracts;
using GALRARIX.DALs;
using EventsAndModels;


namespace GALRARIX.BusinessLogics
{
	public class DeleteBillController : ControllerBase, IJobController
	{
		public DeleteBillController ()
		{
		}

		
		protected override async Task DoWorkAsync (object[] oModel)
		{
			var model = GetModel<ModelDeleteBill> (oModel);

			EnforceAuthenticated ();
			
			if (DemoMode ()) {
				using (GenericCache cache = new GenericCache ()) {
					cache.Delete (GenericEntityType.BillList, model.Id);
					cache.Delete (GenericEntityType.Bill, model.Id);
				}
			} else {
				DeleteBillDAL dal = new DeleteBillDAL ();
				
				DeleteBillRequestContract request = new DeleteBillRequestContract ();
				request.Id = model.Id;
				
				// Awaited before any cache change, so if the DAL throws, the caches are left as
				// they were and ErrorHandler replies with the error.
				await dal.GetData (request);
				
				using (GenericCache cache = new GenericCache ()) {
					cache.Delete (GenericEntityType.Bill, model.Id);
					cache.DeleteForType (GenericEntityType.BillList);
				}
				using (PageCache cache = new PageCache ()) {
					cache.DeleteForType (GenericEntityType.BillList);
				}
				using (HashesCache cache = new HashesCache ()) {
					// Resets the creation-date hashes for the not-paid, draft and paid lists, the
					// same three that saving a bill resets.
					cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.CreationDate), 
					              ConversionHelper.ToInt<BillListStatus>(BillListStatus.NotPaidBills));
					cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.CreationDate), 
					              ConversionHelper.ToInt<BillListStatus>(BillListStatus.Draft));
					cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.CreationDate), 
					              ConversionHelper.ToInt<BillListStatus>(BillListStatus.PaidBills));
				}
			}

			DebugDumpModelInfo (model);

			ReplyToUI<EvPutDeleteBill> (model);
		}
	
		protected override void ErrorHandler (System.Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutDeleteBill> (item.Parameters [0], exception);
		}
	}
}

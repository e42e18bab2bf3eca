/*
 * Saves a bill edited in the UI. The incoming bill first goes through EmptyFieldsHelper, and the
 * firm account must exist. In both modes the bill must already be in the generic cache under its
 * Id, with a new draft sitting under key 0. Its items and totals are taken from that cached copy
 * after NdsHelper recomputes them. Demo mode then gives a new bill a random Id and stores it
 * locally. Otherwise the save DAL returns the Id, the bill is re-cached under it, and all bill
 * lists and list hashes are invalidated.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using GALRARIX.Cache;
using GALRARIX.DataContracts;
using GALRARIX.DALs;
using EventsAndModels;


namespace GALRARIX.BusinessLogics
{
	public class SaveBillController : ControllerBase, IJobController
	{
		public SaveBillController ()
		{
		}

		protected override async Task DoWorkAsync (object[] oModel)
		{
			var model = GetModel<ModelSaveBill> (oModel);

			EnforceAuthenticated ();

			model.Bill = EmptyFieldsHelper.Process (model.Bill);

			FirmAccountInfo firmInfo = await FirmAccountInfoController.GetFirmAccountInfo (false);
			if (firmInfo == null) {
				throw new ObjectNotFoundException ();
			}

			if (DemoMode ()) {
				using (GenericCache cache = new GenericCache ()) {
					BillInfo existsBillInfo = cache.GetValue<BillInfo> (GenericEntityType.Bill, model.Bill.Id);
					if (existsBillInfo == null) {
						throw new ObjectNotFoundException ();
					}

					// Item sums are recomputed from the cached items with the cached NDS flag and
					// mode, and the document totals are then summed from those items. The items in
					// model.Bill are replaced, not used.
					existsBillInfo.DocItems = NdsHelper.CalculateDocItemsSums (existsBillInfo.DocItems, existsBillInfo.IsNds, 
					                                                            existsBillInfo.NdsMode);
					existsBillInfo.Sum = NdsHelper.CalculateDocumentSum (existsBillInfo.DocItems);
					existsBillInfo.SumNDS = NdsHelper.CalculateDocumentSumNDS (existsBillInfo.DocItems);
					existsBillInfo.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS (existsBillInfo.DocItems);

					model.Bill.IsNds = existsBillInfo.IsNds;
					model.Bill.DocItems = existsBillInfo.DocItems;
					model.Bill.Sum = existsBillInfo.Sum;
					model.Bill.SumNDS = existsBillInfo.SumNDS;
					model.Bill.SumWithNDS = existsBillInfo.SumWithNDS;

					// A new bill is removed from draft key 0 before it is stored under its new Id,
					// which is never 0 because ids are drawn from 1 upward.
					if (model.Bill.Id == 0) {
						cache.Delete (GenericEntityType.Bill, 0);
						model.Bill.Id = GenerateNewBillId ();
					}
					model.Bill.DocItems = UpdateDocItemsParentId (model.Bill.DocItems, model.Bill.Id);
					cache.AddOrUpdateEntry (GenericEntityType.Bill, model.Bill.Id, model.Bill);
					// The list entry is stored under the same Id with DocItems set to null, so
					// demo lists carry only header data.
					BillInfo bi = cache.GetValue<BillInfo> (GenericEntityType.Bill, model.Bill.Id);
					if (bi != null) {
						bi.DocItems = null;
						cache.AddOrUpdateEntry (GenericEntityType.BillList, bi.Id, bi);
					}

				}
			} else {
				using (GenericCache cache = new GenericCache ()) {
					BillInfo existsBillInfo = cache.GetValue<BillInfo> (GenericEntityType.Bill, model.Bill.Id);
					if (existsBillInfo == null) {
						throw new ObjectNotFoundException ();
					}

					existsBillInfo.DocItems = NdsHelper.CalculateDocItemsSums (existsBillInfo.DocItems, existsBillInfo.IsNds, 
					                                                            existsBillInfo.NdsMode);
					existsBillInfo.Sum = NdsHelper.CalculateDocumentSum (existsBillInfo.DocItems);
					existsBillInfo.SumNDS = NdsHelper.CalculateDocumentSumNDS (existsBillInfo.DocItems);
					existsBillInfo.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS (existsBillInfo.DocItems);

					model.Bill.IsNds = existsBillInfo.IsNds;
					model.Bill.DocItems = existsBillInfo.DocItems;
					model.Bill.Sum = existsBillInfo.Sum;
					model.Bill.SumNDS = existsBillInfo.SumNDS;
					model.Bill.SumWithNDS = existsBillInfo.SumWithNDS;

					// The recomputed bill is cached before the DAL call, so if the save fails the
					// cache already holds it under its old Id.
					cache.AddOrUpdateEntry (GenericEntityType.Bill, model.Bill.Id, model.Bill);
				}

				SaveBillDAL dal = new SaveBillDAL ();

				SaveBillRequestContract request = new SaveBillRequestContract ();
				request.BillInfo = model.Bill;
				
				SaveBillContract result = await dal.GetData (request);

				if (result != null) {
					using (GenericCache cache = new GenericCache ()) {
						// Id is tested before it is overwritten by the server Id. A null result
						// skips re-keying and invalidation, but the UI still gets the reply.
						if (model.Bill.Id == 0) {
							cache.Delete (GenericEntityType.Bill, 0);
						}
						model.Bill.Id = result.Id;
						model.Bill.DocItems = UpdateDocItemsParentId (model.Bill.DocItems, model.Bill.Id);
						cache.AddOrUpdateEntry (GenericEntityType.Bill, model.Bill.Id, model.Bill);
						cache.DeleteForType (GenericEntityType.BillList);
					}
					using (PageCache cache = new PageCache ()) {
						cache.DeleteForType (GenericEntityType.BillList);
					}
					using (HashesCache cache = new HashesCache ()) {
						cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.CreationDate), 
						              ConversionHelper.ToInt<BillListStatus>(BillListStatus.NotPaidBills));
						cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.CreationDate), 
						              ConversionHelper.ToInt<BillListStatus>(BillListStatus.Draft));
						cache.Reset (GenericEntityType.BillList, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.CreationDate), 
						              ConversionHelper.ToInt<BillListStatus>(BillListStatus.PaidBills));
					}
				}
			}

			DebugDumpModelInfo (model);

			ReplyToUI<EvPutSaveBill> (model);
		}

		/// <summary>
		/// Draws ids from 1 to 999999 until one has no BillList cache entry, seeding Random from
		/// the current ticks.
		/// </summary>
		private static int GenerateNewBillId ()
		{
			int newId;

			System.Random rnd = new System.Random ((int)System.DateTime.Now.Ticks);

			using (GenericCache cache = new GenericCache ()) {
				while (true) {
					newId = rnd.Next (1, 1000000);
					var info = cache.GetValue<BillInfo> (GenericEntityType.BillList, newId);
					if (info == null)
						break;
				}
			}

			return newId;
		}

		/// <summary>
		/// Stamps each item with the bill's Id and the Bill type. A null list becomes an empty one,
		/// so the saved bill always has a list.
		/// </summary>
		private static List<DocItem> UpdateDocItemsParentId (List<DocItem> docItems, int parentId)
		{

			if (docItems == null) {
				docItems = new List<DocItem> ();
			}
			foreach (DocItem item in docItems) {
				item.ParentDocumentId = parentId;
				item.ParentDocumentType = DocType.Bill;
			}
			
			return docItems;
		}

		protected override void ErrorHandler (System.Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutSaveBill> (item.Parameters [0], exception);
		}
	}
}

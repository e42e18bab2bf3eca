/*
 * Builds a new unsaved bill draft and replies to the UI with it. The draft has Id 0, no document
 * base, is not paid and not online, and starts with an empty item list. Its NDS settings come from
 * the firm account. In demo mode the name is made locally; otherwise it comes from the new-number
 * DAL for the bill document type. The draft is stored in the generic cache under Bill key 0, which
 * is where the save controller looks it up before saving.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using GALRARIX.Cache;
using GALRARIX.DataContracts;
using GALRARIX.DALs;
using EventsAndModels;


namespace GALRARIX.BusinessLogics
{
	public class CreateBillDraftController : ControllerBase, IJobController
	{
		public CreateBillDraftController ()
		{
		}
		
		protected override async Task DoWorkAsync (object[] oModel)
		{
			var model = GetModel<ModelCreateBillDraft> (oModel);

			EnforceAuthenticated ();

			FirmAccountInfo firmInfo = await FirmAccountInfoController.GetFirmAccountInfo (false);

			// Example: when the firm's taxation systems include OSNO, the draft is NDS with NDS
			// inside the price; otherwise its mode is NdsNone.
			bool isNdsInvoice = firmInfo.TaxetionSystem.Contains (TaxetionSystem.OSNO);

			BillInfo bill = new BillInfo ();
			bill.Id = 0;
			bill.BillDate = System.DateTime.Now;
			bill.DocumentBaseId = 0;
			bill.PaymentStatus = BillPaymentStatus.NotPaid;
			bill.Type = BillType.BiilContract;
			bill.IsOnline = false;
			bill.DocItems = new List<DocItem> (); 
			bill.IsNds = isNdsInvoice;
			bill.NdsMode = isNdsInvoice ? NdsMode.NdsInside : NdsMode.NdsNone;

			if (DemoMode ()) {
				System.Random rnd = new System.Random ();
				// The demo name is the current year, a dash and a number from 1 to 999, since the
				// upper bound of Next is exclusive.
				bill.Name = System.DateTime.Now.Year + "-" + rnd.Next (1, 1000).ToString ();
				using (GenericCache cache = new GenericCache ()) {
					cache.AddOrUpdateEntry (GenericEntityType.Bill, bill.Id, bill);
				}
				model.Bill = bill;
			} else {

				GetNewNumberDAL dal = new GetNewNumberDAL ();
				GetNewNumberRequestContract request = new GetNewNumberRequestContract ();
				request.DocType = ConversionHelper.ToInt(DocType.Bill);
				
				GetNewNumberContract result = await dal.GetData (request);

				// If the DAL returns null, model.Bill is left unset and the UI still gets the
				// reply.
				if (result != null) {
					bill.Name = result.NewNumber;
					using (GenericCache cache = new GenericCache ()) {
						cache.AddOrUpdateEntry (GenericEntityType.Bill, bill.Id, bill);
					}
					model.Bill = bill;
				}
			}

			DebugDumpModelInfo (model);
			
			ReplyToUI<EvPutCreateBillDraft> (model);
		}
		
		protected override void ErrorHandler (System.Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutCreateBillDraft> (item.Parameters [0], exception);
		}
	}
}

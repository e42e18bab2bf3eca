/*
 * Exercises the bill jobs by sending request models through the App helper, as the UI would, and
 * checking the replies, totals and error codes in demo mode and on a server account. The helpers
 * rely on the draft as shared state: lines sent with bill id 0 go into the current draft, and
 * ModelSaveBill then stores them. Demo bills carry VAT inside the prices while the server firm has
 * none, so some tests loop over both sessions and expect different totals. The last test presses
 * the splash screen's scenario button step by step, then reads the replies it produced in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Widget;
using EventsAndModels;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using GALRARIX.Mono.Android;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>
	/// Bills as the UI sends them: the list, a draft with line items and VAT sums, save, payment
	/// status, delete and e-mail; and the app's test scenario pressed through its button. The demo
	/// firm pays VAT (prices with VAT inside), the server account's firm does not.
	/// </summary>
	public class BillJobTests
	{
		// The firm info comes in the background after a sign-in; the drafts need it at once.
		internal static void SignInServer()
		{
			App.SignInServer();
			Assert.NotNull(App.Ok(new ModelFirmAccountInfo()).FirmAccountInfo);
		}

		/// <summary>
		/// Builds a line with the unit "шт". Both the price and the price with VAT are passed, so
		/// each test chooses which one the sums start from under the bill's VAT mode.
		/// </summary>
		static DocItem Item(DocItemType type, string name, double count, double price, double priceWithNds, NdsType nds)
		{
			return new DocItem { Type = type, Name = name, UnitName = "шт", Count = count, Price = price, PriceWithNDS = priceWithNds, NdsType = nds };
		}

		static ModelSaveDocItem Line(int billId, DocItem item)
		{
			// Sends the line to the document given by billId, where 0 is the unsaved draft. The
			// returned reply's Items and sums describe the whole document after the change.
			return App.Ok(new ModelSaveDocItem { DocId = billId, DocType = DocType.Bill, DocItem = item });
		}

		static void Sums(double sum, double nds, double withNds, dynamic got)
		{
			// Compares net sum, VAT and gross as one array, so a failure shows all three. got is
			// dynamic, so it takes replies, bills and single lines alike, as long as they have
			// these three properties.
			Assert.Equal(new[] { sum, nds, withNds }, new double[] { got.Sum, got.SumNDS, got.SumWithNDS });
		}

		static BillInfo SavedBill(long contractorId, DateTime date, string name, params DocItem[] items)
		{
			// The order matters. The draft must exist before the lines are sent to document 0, and
			// the save comes last so it stores them. A null name keeps the draft's own name.
			var bill = App.Ok(new ModelCreateBillDraft()).Bill;
			foreach (var item in items)
				Line(0, item);
			bill.ContractorId = contractorId;
			bill.BillDate = date;
			bill.Name = name ?? bill.Name;
			return App.Ok(new ModelSaveBill { Bill = bill }).Bill;
		}

		static List<BillInfo> Bills(BillListStatus status = BillListStatus.AllBills, string text = null, int? contractorId = null, DateTime begin = default(DateTime), DateTime end = default(DateTime))
		{
			// Asks for page 1 only. An empty reply gives an empty list, so the callers' LINQ needs
			// no null checks.
			var reply = App.Ok(new ModelGetBills { PageFrom = 1, PageTo = 1, PaymentStatus = status, TextFilter = text, ContractorId = contractorId, BeginDate = begin, EndDate = end });
			return reply.Items ?? new List<BillInfo>();
		}

		static string Names(IEnumerable<BillInfo> bills)
		{
			return string.Join(",", bills.Select(b => b.Name));
		}

		[Fact]
		public void DraftLinesAreAddedEditedAndDeletedWithTheirVatSums()
		{
			App.SignInDemo();
			var draft = App.Ok(new ModelCreateBillDraft()).Bill;
			// A draft has id 0 until it is saved, and in demo it starts with VAT inside the
			// prices.
			Assert.Equal(0, draft.Id);
			Assert.Equal(NdsMode.NdsInside, draft.NdsMode);

			// VAT inside: 2 x 1770 at 18 % is 3540 with 540 VAT; 1 x 550 at 10 % is 550 with 50 VAT.
			var reply = Line(0, Item(DocItemType.Good, "Стол", 2, 0, 1770, NdsType.Nds18));
			// Net is the gross less the VAT: 3540 - 540 = 3000.
			Sums(3000, 540, 3540, reply);
			reply = Line(0, Item(DocItemType.Service, "Доставка", 1, 0, 550, NdsType.Nds10));
			// Totals add both lines: 3000 + 500, 540 + 50 and 3540 + 550. The lines get local ids
			// 1 and 2 in the order they were sent.
			Sums(3500, 590, 4090, reply);
			Assert.Equal(new[] { 1, 2 }, reply.Items.Select(i => i.LocalId));

			var table = reply.Items[0];
			table.Count = 3;
			// Sending a line back with its LocalId replaces that line in place and keeps the
			// order. 3 x 1770 = 5310 holds 810 VAT and 4500 net.
			reply = Line(0, table);
			Assert.Equal(new[] { "Стол", "Доставка" }, reply.Items.Select(i => i.Name));
			Sums(4500, 810, 5310, reply.Items[0]);
			// 4500 + 500, 810 + 50 and 5310 + 550.
			Sums(5000, 860, 5860, reply);

			// Deleting local id 2 leaves only the table, so the totals fall back to that one
			// line's sums.
			var deleted = App.Ok(new ModelDeleteDocItem { DocId = 0, DocType = DocType.Bill, LocalId = 2 });
			Assert.Single(deleted.Items);
			Sums(4500, 810, 5310, deleted);

			// A save without a line is refused as a null argument, and document 777 is unknown
			// both to save and to delete.
			Assert.Equal((int)ErrorCode.NullArgument, App.Error(new ModelSaveDocItem { DocType = DocType.Bill }));
			Assert.Equal((int)ErrorCode.ObjectNotFound, App.Error(new ModelSaveDocItem { DocId = 777, DocType = DocType.Bill, DocItem = table }));
			Assert.Equal((int)ErrorCode.ObjectNotFound, App.Error(new ModelDeleteDocItem { DocId = 777, DocType = DocType.Bill, LocalId = 1 }));
		}

		[Fact]
		public void DocItemSumsWorksOutOneLine()
		{
			App.SignInDemo();
			// NdsTop adds VAT to the net price: 100 x 1.18 = 118. For 3 pieces that gives 300 net,
			// 54 VAT and 354 gross.
			var top = App.Ok(new ModelDocItemSums { Price = 100, Count = 3, NdsType = NdsType.Nds18, NdsOn = true, NdsMode = NdsMode.NdsTop });
			Assert.Equal(118, top.PriceWithNDS);
			Sums(300, 54, 354, top);
			// NdsInside works back from the gross price: 110 / 1.1 = 100, so 330 gross holds 30
			// VAT.
			var inside = App.Ok(new ModelDocItemSums { PriceWithNDS = 110, Count = 3, NdsType = NdsType.Nds10, NdsOn = true, NdsMode = NdsMode.NdsInside });
			Assert.Equal(100, inside.Price);
			Sums(300, 30, 330, inside);
			// NdsOn is left false and the mode is NdsNone, so the 18 % rate gives no VAT.
			var none = App.Ok(new ModelDocItemSums { Price = 100, Count = 3, NdsType = NdsType.Nds18, NdsMode = NdsMode.NdsNone });
			Sums(300, 0, 300, none);
			// Hand-made sums are not worked out.
			Assert.Equal((int)ErrorCode.InvalidArgument, App.Error(new ModelDocItemSums { Price = 100, Count = 3, IsCustomSums = true }));
		}

		[Fact]
		public void DocumentSumsSwitchesVatOnAndOff()
		{
			SignInServer();
			// The server firm does not pay VAT, so its draft starts with VAT off.
			Assert.False(App.Ok(new ModelCreateBillDraft()).Bill.IsNds);
			// The table has only a net price, 2 x 1500. The mounting line brings its own sums,
			// 1000 + 180.
			Line(0, Item(DocItemType.Good, "Стол", 2, 1500, 0, NdsType.Nds18));
			var custom = Item(DocItemType.Service, "Монтаж", 1, 1000, 0, NdsType.Nds18);
			custom.IsCustomSums = true;
			custom.Sum = 1000; custom.SumNDS = 180; custom.SumWithNDS = 1180;
			Line(0, custom);

			// On: VAT on top, every line without hand-made sums at 10 %; the hand-made line stays.
			var on = App.Ok(new ModelDocumentSums { DocType = DocType.Bill, NdsOn = true, NdsMode = NdsMode.NdsTop });
			Assert.Equal(NdsMode.NdsTop, on.NdsMode);
			Assert.Equal(new[] { NdsType.Nds10, NdsType.Nds18 }, on.Items.Select(i => i.NdsType));
			// 3000 at 10 % gives 300. The totals add the hand-made line unchanged: 3000 + 1000,
			// 300 + 180 and 3300 + 1180.
			Sums(3000, 300, 3300, on.Items[0]);
			Sums(4000, 480, 4480, on);

			// Switching VAT off drops the worked-out line's VAT, but the hand-made line keeps its
			// 180. That gives 4000 net, 180 VAT and 4180 gross.
			var off = App.Ok(new ModelDocumentSums { DocType = DocType.Bill, NdsOn = false });
			Assert.Equal(NdsMode.NdsNone, off.NdsMode);
			Sums(4000, 180, 4180, off);
			Assert.Equal((int)ErrorCode.ObjectNotFound, App.Error(new ModelDocumentSums { DocId = 777, DocType = DocType.Bill, NdsOn = true }));
		}

		[Fact]
		public void SavedBillIsReadBackAndSavedAgainInDemoAndOnTheServer()
		{
			// Runs the same steps first in demo, then on a server account; the sums differ only by
			// the firm's VAT.
			foreach (bool server in new[] { false, true })
			{
				if (server) SignInServer(); else App.SignInDemo();
				var bill = SavedBill(0, new DateTime(2024, 3, 10), null, Item(DocItemType.Good, "Стол", 2, 1500, 1770, NdsType.Nds18));
				Assert.NotEqual(0, bill.Id);
				// In demo, 2 x 1770 with VAT inside is 3540, of which 540 is VAT. On the server it
				// is 2 x 1500 with no VAT.
				Sums(3000, server ? 0 : 540, server ? 3000 : 3540, bill);

				var read = App.Ok(new ModelGetBill { Id = bill.Id }).Bill;
				Assert.Equal(bill.Name, read.Name);
				Assert.Single(read.DocItems);

				// A line added to the saved bill goes into it, with its hand-entered sums, when the
				// bill is saved again.
				var delivery = Item(DocItemType.Service, "Доставка", 1, 700, 700, NdsType.WithoutNds);
				delivery.IsCustomSums = true;
				delivery.Sum = 650; delivery.SumWithNDS = 650;
				// The line is sent with the saved bill's id, not 0. The bill is then saved again
				// from the copy read back.
				Line(bill.Id, delivery);
				read.Name += "-2";
				var saved = App.Ok(new ModelSaveBill { Bill = read }).Bill;
				Assert.Equal(bill.Id, saved.Id);
				Assert.Equal(2, saved.DocItems.Count);
				Sums(650, 0, 650, saved.DocItems[1]);
				// Net is 3000 + 650. The delivery adds no VAT, so the demo gross is 3540 + 650 =
				// 4190. Reading the bill back after the save gives the same sums.
				Sums(3650, server ? 0 : 540, server ? 3650 : 4190, saved);
				Sums(3650, server ? 0 : 540, server ? 3650 : 4190, App.Ok(new ModelGetBill { Id = bill.Id }).Bill);
				Assert.Equal(read.Name, Bills().Single(b => b.Id == bill.Id).Name);

				// Saving an unknown id fails in both sessions. Reading an unknown id differs: the
				// server answers with an error, while demo returns a null bill.
				Assert.Equal((int)ErrorCode.ObjectNotFound, App.Error(new ModelSaveBill { Bill = new BillInfo { Id = 424242 } }));
				if (server)
					Assert.Equal((int)ErrorCode.BillNotFound, App.Error(new ModelGetBill { Id = 999999 }));
				else
					Assert.Null(App.Ok(new ModelGetBill { Id = 999999 }).Bill);
			}
		}

		[Fact]
		public void BillListFiltersByStatusContractorTextAndDatesAndPages()
		{
			SignInServer();
			// A contractor of its own lets the contractor filter tell the bills apart; the May
			// bill has none.
			int alpha = App.Ok(new ModelContractorModify { Contractor = new ContractorInfo { Name = "Альфа" } }).Contractor.Id;
			SavedBill(alpha, new DateTime(2024, 3, 10), "М-1");
			var may = SavedBill(0, new DateTime(2024, 5, 20), "М-2");
			SavedBill(alpha, new DateTime(2024, 6, 1), "Ю-1");
			// Marking the May bill paid splits the list into paid and unpaid bills.
			App.Ok(new ModelSetBillStatus { DocId = may.Id, PaymentStatus = BillPaymentStatus.Paid });

			// The list runs from the newest bill date to the oldest.
			Assert.Equal("Ю-1,М-2,М-1", Names(Bills()));
			Assert.Equal("М-2", Names(Bills(BillListStatus.PaidBills)));
			Assert.Equal("Ю-1,М-1", Names(Bills(BillListStatus.NotPaidBills)));
			// The text filter ignores case: "м-" matches both М bills but not Ю-1.
			Assert.Equal("М-2,М-1", Names(Bills(text: "м-")));
			Assert.Equal("Ю-1,М-1", Names(Bills(contractorId: alpha)));
			// Only the May bill falls between April 1 and May 31.
			Assert.Equal("М-2", Names(Bills(begin: new DateTime(2024, 4, 1), end: new DateTime(2024, 5, 31))));

			// ItemsOnPage is static and shared by every test, so it is put back in finally even if
			// an assertion throws.
			int onPage = Persistents.ItemsOnPage;
			Persistents.ItemsOnPage = 2;
			try
			{
				var page2 = App.Ok(new ModelGetBills { PageFrom = 2, PageTo = 2, PaymentStatus = BillListStatus.AllBills });
				// With 2 bills per page, 3 bills make 2 pages, and page 2 holds the oldest.
				Assert.Equal(2, page2.TotalPages);
				Assert.Equal("М-1", Names(page2.Items));
			}
			finally
			{
				Persistents.ItemsOnPage = onPage;
			}
		}

		[Fact]
		public void PaymentStatusAndDeleteChangeTheListInDemoAndOnTheServer()
		{
			foreach (bool server in new[] { false, true })
			{
				if (server) SignInServer(); else App.SignInDemo();
				var kept = SavedBill(0, new DateTime(2024, 3, 10), "К-1");
				var gone = SavedBill(0, new DateTime(2024, 3, 11), "У-1");
				App.Ok(new ModelSetBillStatus { DocId = kept.Id, PaymentStatus = BillPaymentStatus.Paid });
				// A paid bill shows only in the paid list, and reading it back gives the same
				// status.
				Assert.Contains(kept.Id, Bills(BillListStatus.PaidBills).Select(b => b.Id));
				Assert.DoesNotContain(kept.Id, Bills(BillListStatus.NotPaidBills).Select(b => b.Id));
				Assert.Equal(BillPaymentStatus.Paid, App.Ok(new ModelGetBill { Id = kept.Id }).Bill.PaymentStatus);

				// After the delete, the list still has the kept bill but not the deleted one.
				App.Ok(new ModelDeleteBill { Id = gone.Id });
				var ids = Bills().Select(b => b.Id).ToList();
				Assert.Contains(kept.Id, ids);
				Assert.DoesNotContain(gone.Id, ids);
			}
			// These run on the server session left by the loop's last pass.
			Assert.Equal((int)ErrorCode.BillNotFound, App.Error(new ModelDeleteBill { Id = 999999 }));
			Assert.Equal((int)ErrorCode.BillNotFound, App.Error(new ModelSetBillStatus { DocId = 999999, PaymentStatus = BillPaymentStatus.Paid }));
		}

		[Fact]
		public void DocShareMailsASavedBillOnTheServerOnly()
		{
			var to = new List<string> { "buyer@example.org" };
			App.SignInDemo();
			// In demo, a share without addresses is invalid; with addresses it is refused as not
			// allowed in demo.
			Assert.Equal((int)ErrorCode.InvalidArgument, App.Error(new ModelDocShare { DocId = 1, DocType = DocType.Bill }));
			Assert.Equal((int)ErrorCode.NotAllowedInDemo, App.Error(new ModelDocShare { DocId = 1, DocType = DocType.Bill, Addresses = to }));

			SignInServer();
			var bill = SavedBill(0, new DateTime(2024, 3, 10), "Ш-1");
			// A unique subject picks out this one mail from the service outbox, which other tests
			// also write to.
			string subject = "Счёт " + Guid.NewGuid().ToString("N");
			App.Ok(new ModelDocShare { DocId = bill.Id, DocType = DocType.Bill, Addresses = to, Subject = subject, Message = "Оплатите", AttachType = AttachType.FilesWithSign });
			var mail = App.Service.Outbox.Single(m => m.Subject == subject);
			Assert.Equal(to, mail.To);
			Assert.Contains("Ш-1", mail.Body);
			Assert.Equal((int)ErrorCode.BillNotFound, App.Error(new ModelDocShare { DocId = 999999, DocType = DocType.Bill, Addresses = to }));
		}

		// Presses the scenario button and waits until the step's reply enables it again; returns
		// the first line the screen shows.
		static string Click(SplashScreenActivity activity)
		{
			// The views are found and clicked on the UI thread; the test thread only keeps the
			// references.
			Button button = null;
			ListView list = null;
			bool pressed = false, enabled = false;
			activity.RunOnUiThreadAndWait(() => {
				button = activity.FindViewById<Button>(GALRARIX.Android.Resource.Id.runTestScenario1);
				list = activity.FindViewById<ListView>(GALRARIX.Android.Resource.Id.resultListView);
				pressed = button.PerformClick();
			});
			Assert.True(pressed);
			// Polls the button every 50 ms for up to 30 seconds. Once the deadline passes the loop
			// ends, and the screen is read as it is.
			for (DateTime deadline = DateTime.UtcNow.AddSeconds(30); !enabled && DateTime.UtcNow < deadline; )
			{
				Thread.Sleep(50);
				activity.RunOnUiThreadAndWait(() => enabled = button.Enabled);
			}
			string shown = null;
			// Reads item 0 of the result list's adapter on the UI thread.
			activity.RunOnUiThreadAndWait(() => shown = Convert.ToString(list.Adapter.GetItem(0)));
			return shown;
		}

		// The scenario runs on a screen of its own, started here, so that it starts at step 0.
		[Fact]
		public void TestScenarioRunsThroughFromTheButton()
		{
			App.Start();
			var activity = new SplashScreenActivity();
			activity.PerformCreate(null);
			// The reply listeners are opened before the first click so no scenario reply is
			// missed. Each Next(null) takes the next reply of that model in order.
			using (var lines = new App.Replies<ModelSaveDocItem>())
			using (var vat = new App.Replies<ModelDocumentSums>())
			using (var saves = new App.Replies<ModelSaveBill>())
			using (var lists = new App.Replies<ModelGetBills>())
			{
				var shown = new List<string>();
				// Eleven clicks, steps 0 to 10, one for each message checked below.
				for (int step = 0; step <= 10; step++)
					shown.Add(Click(activity));
				Assert.Equal(new[] { "Initialization complete", "Demo Authenticate complete", "GetBills complete", "CreateBillDraft complete",
					"CreateDocItem1 complete", "CreateDocItem2 complete", "EditDocItem1 complete", "ChangeBillNds complete",
					"EditDocItem2 complete", "SaveBill complete", "GetBills complete" }, shown);

				// VAT inside: iPhone 6 10 x 118 at 18 %, Nexus 6 22 x 148.5 at 10 %, then 33 iPhones.
				var line = lines.Next(null);
				// 10 x 118 = 1180, which holds 180 VAT at 18 % inside.
				Sums(1000, 180, 1180, line);
				line = lines.Next(null);
				// 22 x 148.5 = 3267 holds 297 VAT at 10 %, so its net is 2970. Totals are 1000 +
				// 2970, 180 + 297 and 1180 + 3267.
				Sums(3970, 477, 4447, line);
				line = lines.Next(null);
				// 33 x 118 = 3894 holds 594 VAT, so its net is 3300. Totals are 3300 + 2970 =
				// 6270, 594 + 297 = 891 and 7161.
				Sums(6270, 891, 7161, line);
				// VAT on top of the net prices 100 and 135, then the Nexus at 18 %: 2970 + 534.6.
				var sums = vat.Next(null);
				Assert.Equal(NdsMode.NdsTop, sums.NdsMode);
				// With VAT on top of the net prices, the rates give the same totals: 3300 x 0.18 =
				// 594 and 2970 x 0.1 = 297.
				Sums(6270, 891, 7161, sums);
				line = lines.Next(null);
				Sums(2970, 534.6, 3504.6, line.Items[1]);
				// VAT becomes 594 + 534.6 = 1128.6, and the gross becomes 6270 + 1128.6 = 7398.6.
				Sums(6270, 1128.6, 7398.6, line);

				var bill = saves.Next(null).Bill;
				Assert.NotEqual(0, bill.Id);
				Assert.Equal(2, bill.DocItems.Count);
				Sums(6270, 1128.6, 7398.6, bill);
				// The first GetBills reply is from step 2. The second, from step 10, must list the
				// saved bill with its gross sum.
				lists.Next(null);
				Assert.Contains(lists.Next(null).Items, b => b.Id == bill.Id && b.SumWithNDS == 7398.6);
			}
		}
	}
}

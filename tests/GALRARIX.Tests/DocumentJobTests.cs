/*
 * Drives statements and waybills through one table of per-kind delegates, so each theory runs the
 * same steps for both kinds. The first two theories run their whole scenario twice: once signed in
 * to the demo and once to the server. Documents are built as drafts with Id 0, and lines are added
 * by separate requests with document id 0 so they go into the open draft. The draft is then saved,
 * and the tests read, list and delete it through the same kind's requests. The list theory changes
 * the shared page size only inside try and restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventsAndModels;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>
	/// Statements (acts) and waybills as the UI sends them: draft, line items, save, read, list,
	/// delete, and a draft made from a saved bill. Both kinds run the same checks through their
	/// own jobs. The demo firm pays VAT, the server account's firm does not.
	/// </summary>
	public class DocumentJobTests
	{
		/// <summary>
		/// Binds one document kind to its request models, so no test names a statement or waybill
		/// type directly. Get and Delete return the raw reply, which the tests use for error codes.
		/// Draft, Save and Read return the document taken from the reply.
		/// </summary>
		sealed class Kind
		{
			public DocType Type;
			public DocItemType LineType;
			/// <summary>
			/// Takes the id of the bill to copy lines from; the tests pass 0 when no bill is used.
			/// </summary>
			public Func<int, dynamic> Draft;
			public Func<dynamic, dynamic> Save;
			public Func<int, object> Get;
			public Func<int, dynamic> Read;
			public Func<int, object> Delete;
			/// <summary>
			/// Arguments are list status, text filter, contractor id or null, begin date (the tests
			/// pass default(DateTime) for no limit), fromCache, and a page number that goes to both
			/// PageFrom and PageTo, so exactly one page is asked for.
			/// </summary>
			public Func<int, string, int?, DateTime, bool, int, dynamic> List;
		}

		/// <summary>
		/// Keyed by the InlineData names of the theories; an unknown name throws
		/// KeyNotFoundException before any request is sent.
		/// </summary>
		static readonly Dictionary<string, Kind> kinds = new Dictionary<string, Kind>
		{
			["Statement"] = new Kind
			{
				Type = DocType.Statement, LineType = DocItemType.Service,
				Draft = billId => App.Ok(new ModelCreateStatementDraft { BillId = billId }).Statement,
				Save = doc => App.Ok(new ModelSaveStatement { Statement = doc }).Statement,
				Get = id => App.Send(new ModelGetStatement { Id = id }),
				Read = id => App.Ok(new ModelGetStatement { Id = id }).Statement,
				Delete = id => App.Send(new ModelDeleteStatement { Id = id }),
				List = (status, text, contractor, begin, cached, page) => App.Send(new ModelGetStatements { requestHeader = new RequestHeader { fromCache = cached },
					StatementListStatus = (StatementListStatus)status, TextFilter = text, ContractorId = contractor, BeginDate = begin, PageFrom = page, PageTo = page })
			},
			["Waybill"] = new Kind
			{
				Type = DocType.WayBill, LineType = DocItemType.Good,
				Draft = billId => App.Ok(new ModelCreateWaybillDraft { BillId = billId }).Waybill,
				Save = doc => App.Ok(new ModelSaveWaybill { Waybill = doc }).Waybill,
				Get = id => App.Send(new ModelGetWaybill { Id = id }),
				Read = id => App.Ok(new ModelGetWaybill { Id = id }).Waybill,
				Delete = id => App.Send(new ModelDeleteWaybill { Id = id }),
				List = (status, text, contractor, begin, cached, page) => App.Send(new ModelGetWaybills { requestHeader = new RequestHeader { fromCache = cached },
					WaybillStatus = (WaybillListStatus)status, TextFilter = text, ContractorId = contractor, BeginDate = begin, PageFrom = page, PageTo = page })
			}
		};

		/// <summary>
		/// The list theory shows that status 0 is refused with InvalidArgument.
		/// </summary>
		const int All = 1; // AllStatements, AllWaybills

		static void SignIn(bool server)
		{
			// The server sign-in is the one BillJobTests uses.
			if (server) BillJobTests.SignInServer(); else App.SignInDemo();
		}

		// A line at a net price; its price with VAT is worked out at its rate, as the UI shows it.
		static DocItem Item(DocItemType type, string name, double count, double price, NdsType nds)
		{
			// Only Nds18 is multiplied by 1.18, and every other rate falls to 1.1. For example,
			// 200 at Nds18 gives 236 and 50 at Nds10 gives 55.
			return new DocItem { Type = type, Name = name, UnitName = "шт", Count = count, Price = price, NdsType = nds, PriceWithNDS = price * (nds == NdsType.Nds18 ? 1.18 : 1.1) };
		}

		static ModelSaveDocItem Line(DocType type, int docId, DocItem item)
		{
			// Document id 0 puts the line into the open draft, and a saved id puts it into that
			// document. The reply carries the document's new sums, which Sums reads.
			return App.Ok(new ModelSaveDocItem { DocId = docId, DocType = type, DocItem = item });
		}

		static void Sums(double sum, double nds, double withNds, dynamic got)
		{
			// Comparing the three values as one array reports all three when any one of them is
			// wrong.
			Assert.Equal(new[] { sum, nds, withNds }, new double[] { got.Sum, got.SumNDS, got.SumWithNDS });
		}

		/// <summary>
		/// The lines go into the draft by document id 0 before the contractor, name and date are
		/// set on the draft object and it is saved.
		/// </summary>
		static dynamic Saved(Kind kind, long contractorId, DateTime date, string name, params DocItem[] items)
		{
			dynamic draft = kind.Draft(0);
			foreach (var item in items)
				Line(kind.Type, 0, item);
			draft.ContractorId = contractorId;
			draft.Name = name;
			((object)draft).GetType().GetProperty(kind.Type == DocType.Statement ? "StatementDate" : "WaybillDate").SetValue(draft, date);
			return kind.Save(draft);
		}

		static string Names(dynamic reply)
		{
			// Null Items gives an empty string, so an empty list compares as "" instead of
			// throwing.
			return string.Join(",", ((IEnumerable<dynamic>)(reply.Items ?? new List<object>())).Select(d => (string)d.Name));
		}

		static int Error(object reply)
		{
			// Error code 0 means success in these tests.
			return App.Response(reply).errorCode;
		}

		[Theory]
		[InlineData("Statement")]
		[InlineData("Waybill")]
		public void DraftLinesAreSavedReadBackAndSavedAgain(string kindName)
		{
			Kind kind = kinds[kindName];
			foreach (bool server in new[] { false, true })
			{
				SignIn(server);
				dynamic draft = kind.Draft(0);
				Assert.Equal(0, draft.Id);
				Line(kind.Type, 0, Item(kind.LineType, "Первая", 3, 200, NdsType.Nds18));
				Line(kind.Type, 0, Item(kind.LineType, "Вторая", 5, 50, NdsType.Nds10));

				// VAT on top: the server firm's lines, without VAT so far, all get 10 %.
				var vat = App.Ok(new ModelDocumentSums { DocType = kind.Type, NdsOn = true, NdsMode = NdsMode.NdsTop });
				// The draft holds 3 x 200 = 600 at 18 % (VAT 108) and 5 x 50 = 250 at 10 % (VAT
				// 25). That makes 850 net; VAT is 133 for the demo firm and 85 at a flat 10 % for
				// the server firm.
				Sums(850, server ? 85 : 133, server ? 935 : 983, vat);
				var first = vat.Items[0];
				first.Count = 10;
				// Resending Items[0] with count 10 replaces that line rather than adding a third.
				// Net is 10 x 200 + 250 = 2250, and VAT is 360 + 25 = 385 for the demo firm or 225
				// for the server firm.
				Sums(2250, server ? 225 : 385, server ? 2475 : 2635, Line(kind.Type, 0, first));
				// LocalId 2 is the second line added. Removing it leaves 2000 net, with VAT 360
				// for the demo firm or 200 for the server firm.
				var deleted = App.Ok(new ModelDeleteDocItem { DocType = kind.Type, LocalId = 2 });
				Assert.Equal(new[] { "Первая" }, deleted.Items.Select(i => i.Name));
				Sums(2000, server ? 200 : 360, server ? 2200 : 2360, deleted);

				draft.IsNds = true;
				draft.NdsMode = vat.NdsMode;
				// A random suffix makes the name unique, so the later text-filtered list can find
				// only this document.
				draft.Name = "Ч-" + Guid.NewGuid().ToString("N").Substring(0, 6);
				dynamic saved = kind.Save(draft);
				Assert.NotEqual(0, saved.Id);
				// The saved sums equal the draft after the delete, so the lines added by separate
				// requests are carried into the saved document.
				Sums(2000, server ? 200 : 360, server ? 2200 : 2360, saved);

				dynamic read = kind.Read(saved.Id);
				Assert.Equal(draft.Name, read.Name);
				Assert.Single(read.DocItems);

				// A line added to the saved document goes into it when it is saved again.
				Line(kind.Type, saved.Id, Item(kind.LineType, "Вторая", 5, 50, NdsType.Nds10));
				read.Name += "-2";
				// Saving the document read back must keep its Id, so a resave updates the document
				// instead of creating a new one.
				dynamic again = kind.Save(read);
				Assert.Equal(saved.Id, again.Id);
				// The sums are back to 2250 because the second line was added to the saved id
				// before the resave.
				Sums(2250, server ? 225 : 385, server ? 2475 : 2635, again);
				// The original name is still the start of the renamed one. Getting exactly one
				// name back shows that the resave made no second document.
				Assert.Equal(read.Name, Names(kind.List(All, draft.Name, null, default(DateTime), false, 1)));

				// Id 777 has no document behind it, so adding a line to it is refused.
				Assert.Equal((int)ErrorCode.ObjectNotFound, Error(App.Send(new ModelSaveDocItem { DocId = 777, DocType = kind.Type, DocItem = first })));
				// An unknown id is a ServerError on the server but error code 0 in demo mode.
				Assert.Equal(server ? (int)ErrorCode.ServerError : 0, Error(kind.Get(999999)));
			}
		}

		[Theory]
		[InlineData("Statement")]
		[InlineData("Waybill")]
		public void DraftFromASavedBillTakesTheBillsLinesOfItsKind(string kindName)
		{
			Kind kind = kinds[kindName];
			foreach (bool server in new[] { false, true })
			{
				SignIn(server);
				// The bill gets one service line and one goods line, so each kind's draft can be
				// checked to take only lines of its own type.
				var bill = App.Ok(new ModelCreateBillDraft()).Bill;
				Line(DocType.Bill, 0, Item(DocItemType.Service, "Монтаж", 4, 1000, NdsType.Nds18));
				Line(DocType.Bill, 0, Item(DocItemType.Good, "Болт", 100, 10, NdsType.Nds18));
				bill.Name = "С-1";
				bill = App.Ok(new ModelSaveBill { Bill = bill }).Bill;

				dynamic draft = kind.Draft(bill.Id);
				Assert.Equal(bill.Id, draft.BillId);
				Assert.Equal(bill.NdsMode, draft.NdsMode);
				Assert.Equal(new[] { kind.LineType == DocItemType.Service ? "Монтаж" : "Болт" }, ((IEnumerable<DocItem>)draft.DocItems).Select(i => i.Name));
				// Монтаж 4 x 1000 or Болт 100 x 10 at 18 %, inside the demo prices.
				double net = kind.LineType == DocItemType.Service ? 4000 : 1000, vat = server ? 0 : net == 4000 ? 720 : 180;
				Sums(net, vat, net + vat, draft);

				// Saving keeps both the bill link and the copied sums.
				dynamic saved = kind.Save(draft);
				Assert.Equal(bill.Id, saved.BillId);
				Sums(net, vat, net + vat, saved);
			}
		}

		[Theory]
		[InlineData("Statement")]
		[InlineData("Waybill")]
		public void ListFiltersPagesAndForgetsADeletedDocument(string kindName)
		{
			Kind kind = kinds[kindName];
			BillJobTests.SignInServer();
			// A new contractor gives the filter a real id. The М-2 document has contractor 0, so
			// the contractor filter drops it.
			int alpha = App.Ok(new ModelContractorModify { Contractor = new ContractorInfo { Name = "Альфа" } }).Contractor.Id;
			Saved(kind, alpha, new DateTime(2024, 3, 10), "М-1");
			dynamic may = Saved(kind, 0, new DateTime(2024, 5, 20), "М-2");
			Saved(kind, alpha, new DateTime(2024, 6, 1), "Ю-1");

			// Documents are listed newest date first: June, May, March.
			Assert.Equal("Ю-1,М-2,М-1", Names(kind.List(All, null, null, default(DateTime), false, 1)));
			// A lowercase "м-" matches both М names, so the text filter ignores case.
			Assert.Equal("М-2,М-1", Names(kind.List(All, "м-", null, default(DateTime), false, 1)));
			Assert.Equal("Ю-1,М-1", Names(kind.List(All, null, alpha, default(DateTime), false, 1)));
			// The begin date cuts off the March document.
			Assert.Equal("Ю-1,М-2", Names(kind.List(All, null, null, new DateTime(2024, 4, 1), false, 1)));
			// The page kept for the whole list is not replaced by a filtered one.
			Assert.Equal("Ю-1,М-2,М-1", Names(kind.List(All, null, null, default(DateTime), true, 1)));
			Assert.Equal((int)ErrorCode.InvalidArgument, Error(kind.List(0, null, null, default(DateTime), false, 1)));

			// The page size is a static setting shared with other tests, so finally restores it
			// even when an assert fails.
			int onPage = Persistents.ItemsOnPage;
			Persistents.ItemsOnPage = 2;
			try
			{
				dynamic page2 = kind.List(All, null, null, default(DateTime), false, 2);
				// At 2 per page the three documents make two pages, and page 2 holds the oldest.
				Assert.Equal(2, page2.TotalPages);
				Assert.Equal("М-1", Names(page2));
				// A filtered answer leaves the whole list's page count.
				Assert.Equal(1, kind.List(All, "ю-", null, default(DateTime), false, 1).TotalPages);
				Assert.Equal(2, kind.List(All, null, null, default(DateTime), true, 1).TotalPages);
			}
			finally
			{
				Persistents.ItemsOnPage = onPage;
			}

			// After a delete the kept page is dropped, and the server no longer lists it.
			Assert.Equal(0, Error(kind.Delete(may.Id)));
			Assert.DoesNotContain("М-2", Names(kind.List(All, null, null, default(DateTime), true, 1)));
			Assert.Equal("Ю-1,М-1", Names(kind.List(All, null, null, default(DateTime), false, 1)));
			// Deleting an unknown id fails with ServerError.
			Assert.Equal((int)ErrorCode.ServerError, Error(kind.Delete(999999)));

			// In demo mode the result of the delete is not checked; the test only checks that the
			// filtered list loses Д-2.
			App.SignInDemo();
			dynamic kept = Saved(kind, alpha, new DateTime(2024, 3, 10), "Д-1");
			dynamic gone = Saved(kind, 0, new DateTime(2024, 3, 11), "Д-2");
			Assert.Equal("Д-2,Д-1", Names(kind.List(All, "д-", null, default(DateTime), false, 1)));
			kind.Delete(gone.Id);
			Assert.Equal("Д-1", Names(kind.List(All, "д-", null, default(DateTime), false, 1)));
		}
	}
}

/*
 * Exercises the contractor, catalog, stock, project and dashboard jobs through App.Ok and
 * App.Error, on server accounts and in demo. Helpers save contractors and read their names. They
 * make bills and waybills by opening a draft, adding lines with document id 0 and saving new
 * header info. The saved documents then supply the goods, services, projects and sums that the
 * lists and reports are checked against. Paging tests set the shared Persistents.ItemsOnPage and
 * restore it in finally.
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
	/// Contractors, their sales, the catalogs, stocks, projects and the dashboard, sent as the UI
	/// sends them; documents are made through the bill and waybill jobs.
	/// </summary>
	public class ContractorJobTests
	{
		static ContractorInfo Save(ContractorInfo contractor)
		{
			return App.Ok(new ModelContractorModify { Contractor = contractor }).Contractor;
		}

		static List<string> Names(string filter = null, bool fromCache = false)
		{
			// fromCache in the header asks for the stored list. An empty reply gives an empty
			// list.
			var reply = App.Ok(new ModelGetContractors { requestHeader = new RequestHeader { fromCache = fromCache }, TextFilter = filter, PageFrom = 1, PageTo = 1 });
			return (reply.Items ?? new List<ContractorInfo>()).Select(c => c.Name).ToList();
		}

		static DocItem Item(string name, DocItemType type, double count, double price)
		{
			// Lines carry only a net price; no VAT type is set.
			return new DocItem { Name = name, Type = type, Count = count, Price = price };
		}

		static int Bill(int contractorId, DateTime date, BillPaymentStatus status, int projectId, params DocItem[] items)
		{
			App.Ok(new ModelCreateBillDraft { Bill = new BillInfo() });
			foreach (var item in items)
				App.Ok(new ModelSaveDocItem { DocType = DocType.Bill, DocItem = item });
			// The bill is saved from a new BillInfo rather than the draft, and the lines sent
			// before it still go in. A project number of "П-" plus the id lets the project list be
			// filtered by number.
			var bill = new BillInfo { ContractorId = contractorId, BillDate = date, PaymentStatus = status, ProjectId = projectId, ProjectName = "Стройка", ProjectNumber = "П-" + projectId };
			return App.Ok(new ModelSaveBill { Bill = bill }).Bill.Id;
		}

		static void Waybill(int contractorId, DateTime date, params DocItem[] items)
		{
			App.Ok(new ModelCreateWaybillDraft());
			foreach (var item in items)
				App.Ok(new ModelSaveDocItem { DocType = DocType.WayBill, DocItem = item });
			// As with the bill, the waybill is saved from new info holding only the contractor and
			// date.
			App.Ok(new ModelSaveWaybill { Waybill = new WaybillInfo { ContractorId = contractorId, WaybillDate = date } });
		}

		static ContractorSales Sales(int contractorId)
		{
			// The range covers all of 2024, so a 2023 document falls outside it.
			return App.Ok(new ModelContractorSales { ContractorId = contractorId, BeginDate = new DateTime(2024, 1, 1), EndDate = new DateTime(2024, 12, 31) }).ContractorSales;
		}

		[Fact]
		public void ContractorJobsCreateEditListAndDeleteOnTheServer()
		{
			App.SignInServer();
			var alpha = Save(new ContractorInfo { Name = "Альфа" });
			var beta = Save(new ContractorInfo { Name = "Бета" });
			Save(new ContractorInfo { Name = "Гамма" });
			Assert.NotEqual(0, alpha.Id);
			// Saving with an existing id renames the contractor, and reading it by id gives the
			// new name.
			Assert.Equal("Бета-2", Save(new ContractorInfo { Id = beta.Id, Name = "Бета-2" }).Name);
			Assert.Equal("Бета-2", App.Ok(new ModelContractor { Id = beta.Id }).Contractor.Name);

			// Names come sorted; the text filter ignores case; the cached list matches the
			// server's.
			Assert.Equal(new[] { "Альфа", "Бета-2", "Гамма" }, Names());
			Assert.Equal(new[] { "Бета-2" }, Names("бет"));
			Assert.Equal(new[] { "Альфа", "Бета-2", "Гамма" }, Names(fromCache: true));

			// An empty name is refused, and so is a name that differs from an existing one only in
			// case. An unknown id and a cached request for two pages also fail.
			Assert.NotEqual(0, App.Error(new ModelContractorModify { Contractor = new ContractorInfo { Name = "" } }));
			Assert.NotEqual(0, App.Error(new ModelContractorModify { Contractor = new ContractorInfo { Name = "альфа" } }));
			Assert.NotEqual(0, App.Error(new ModelContractor { Id = 987654 }));
			Assert.NotEqual(0, App.Error(new ModelGetContractors { requestHeader = new RequestHeader { fromCache = true }, PageFrom = 1, PageTo = 2 }));

			App.Ok(new ModelContractorDelete { Id = alpha.Id });
			Assert.Equal(new[] { "Бета-2", "Гамма" }, Names());
			// Deleting the same id a second time fails.
			Assert.NotEqual(0, App.Error(new ModelContractorDelete { Id = alpha.Id }));
		}

		[Fact]
		public void ContractorJobsWorkOnTheDemoCache()
		{
			App.SignInDemo();
			var names = Names();
			// The demo cache starts with 4 contractors, sorted by name.
			Assert.Equal(4, names.Count);
			Assert.Equal(names.OrderBy(n => n), names);
			Assert.Equal(names.Where(n => n.ToLower().Contains("ооо")), Names("ооо"));

			var added = Save(new ContractorInfo { Name = "Демо-контрагент" });
			Assert.NotEqual(0, added.Id);
			Save(new ContractorInfo { Id = added.Id, Name = "Демо-контрагент 2" });
			Assert.Equal("Демо-контрагент 2", App.Ok(new ModelContractor { Id = added.Id }).Contractor.Name);
			Assert.Contains("Демо-контрагент 2", Names());

			App.Ok(new ModelContractorDelete { Id = added.Id });
			// After the delete, the contractor reads back as null and the count is 4 again.
			Assert.Null(App.Ok(new ModelContractor { Id = added.Id }).Contractor);
			Assert.Equal(4, Names().Count);
		}

		/// <summary>An unfiltered load, a filtered one, then the cached page: it keeps its item and the unfiltered page count.</summary>
		static void KeepsUnfilteredPages(int pages, string filter, Func<RequestHeader, string, dynamic> list)
		{
			// list is dynamic, so this one helper serves every catalog reply that has TotalPages
			// and Items.
			Assert.Equal(pages, (int)list(new RequestHeader(), null).TotalPages);
			Assert.Equal(1, (int)list(new RequestHeader(), filter).TotalPages);
			// The cached page reports the unfiltered page count and holds one item, not the
			// filtered result.
			var cached = list(new RequestHeader { fromCache = true }, null);
			Assert.Equal(new[] { pages, 1 }, new[] { (int)cached.TotalPages, (int)(cached.Items?.Count ?? 0) });
		}

		[Fact]
		public void FilteredListsLeaveTheUnfilteredPageCount()
		{
			App.SignInServer();
			int onPage = Persistents.ItemsOnPage;
			// One item per page makes the page count equal the item count.
			Persistents.ItemsOnPage = 1;
			try
			{
				int id = 0;
				foreach (var name in new[] { "Альфа", "Бета", "Гамма" })
					id = Save(new ContractorInfo { Name = name }).Id;
				// The bill supplies one good and two services; the waybill supplies two goods.
				Bill(id, new DateTime(2024, 5, 1), BillPaymentStatus.NotPaid, 0, Item("Болт", DocItemType.Good, 1, 5), Item("Монтаж", DocItemType.Service, 1, 9), Item("Наладка", DocItemType.Service, 1, 9));
				Waybill(id, new DateTime(2024, 5, 2), Item("Гвоздь", DocItemType.Good, 1, 1), Item("Шуруп", DocItemType.Good, 1, 1));

				// 3 contractors make 3 pages. The goods Болт, Гвоздь and Шуруп make 3 pages, and
				// the services Монтаж and Наладка make 2. Stock goods come only from the waybill,
				// so they make 2.
				KeepsUnfilteredPages(3, "бет", (h, f) => App.Ok(new ModelGetContractors { requestHeader = h, TextFilter = f, PageFrom = 1, PageTo = 1 }));
				KeepsUnfilteredPages(3, "болт", (h, f) => App.Ok(new ModelGoodsCatalog { requestHeader = h, TextFilter = f, PageFrom = 1, PageTo = 1 }));
				KeepsUnfilteredPages(2, "монт", (h, f) => App.Ok(new ModelServicesCatalog { requestHeader = h, TextFilter = f, PageFrom = 1, PageTo = 1 }));
				KeepsUnfilteredPages(2, "шур", (h, f) => App.Ok(new ModelStockGoodsCatalog { requestHeader = h, TextFilter = f, PageFrom = 1, PageTo = 1 }));
				// The single stock gives 1 page, and a filter that matches nothing gives 0. The
				// cache keeps 1 page with 1 item.
				Assert.Equal(1, App.Ok(new ModelGetStocks { PageFrom = 1, PageTo = 1 }).TotalPages);
				Assert.Equal(0, App.Ok(new ModelGetStocks { TextFilter = "нет такого", PageFrom = 1, PageTo = 1 }).TotalPages);
				var stocks = App.Ok(new ModelGetStocks { requestHeader = new RequestHeader { fromCache = true }, PageFrom = 1, PageTo = 1 });
				Assert.Equal(new[] { 1, 1 }, new[] { stocks.TotalPages, stocks.Items?.Count ?? 0 });
			}
			finally
			{
				Persistents.ItemsOnPage = onPage;
			}
		}

		[Fact]
		public void SalesAndDashboardSumTheContractorsDocumentsOnTheServer()
		{
			App.SignInServer();
			int id = Save(new ContractorInfo { Name = "Покупатель" }).Id;
			int unpaid = Bill(id, new DateTime(2024, 5, 1), BillPaymentStatus.NotPaid, 0, Item("Болт", DocItemType.Good, 2, 50), Item("Монтаж", DocItemType.Service, 1, 300));
			int paid = Bill(id, new DateTime(2024, 6, 1), BillPaymentStatus.Paid, 0, Item("Гайка", DocItemType.Good, 7, 10));
			Bill(id, new DateTime(2023, 6, 1), BillPaymentStatus.NotPaid, 0, Item("Шайба", DocItemType.Good, 1, 5));
			Waybill(id, new DateTime(2024, 6, 2), Item("Гвоздь", DocItemType.Good, 10, 2));

			var sales = Sales(id);
			// The invoice sum of 2 x 50 + 300 = 400 is the unpaid May bill. Paid is 7 x 10 = 70,
			// and goods supplied are 10 x 2 = 20 from the waybill. The 2023 bill falls outside the
			// range.
			Assert.Equal(new[] { 400.0, 70.0, 20.0, 0.0 }, new[] { sales.InvoiceSum, sales.PaidBillSum, sales.ProvidedGoodsSum, sales.ProvidedServicesSum });
			Assert.NotEqual(0, App.Error(new ModelContractorSales { ContractorId = 987654 }));
			// A contractor with documents cannot be deleted.
			Assert.NotEqual(0, App.Error(new ModelContractorDelete { Id = id }));

			var last = App.Ok(new ModelGetLastDocumentsInfo()).LastDocumentsInfo;
			// The dashboard counts all 3 bills, including the 2023 one. The latest two bills are
			// June's, then May's.
			Assert.Equal(new[] { 3, 0, 1 }, new[] { last.BillCount, last.StatementCount, last.WaybillCount });
			Assert.Equal(new[] { paid, unpaid }, last.LastBills.Take(2).Select(b => b.Id));
		}

		[Fact]
		public void CatalogsStocksAndProjectsListWhatTheDocumentsHoldOnTheServer()
		{
			App.SignInServer();
			int id = Save(new ContractorInfo { Name = "Покупатель" }).Id;
			Bill(id, new DateTime(2024, 5, 1), BillPaymentStatus.NotPaid, 7, Item("Болт", DocItemType.Good, 2, 50), Item("Монтаж", DocItemType.Service, 1, 300));
			Func<string, bool, List<string>> goods = (filter, cached) => (App.Ok(new ModelGoodsCatalog { requestHeader = new RequestHeader { fromCache = cached }, TextFilter = filter, PageFrom = 1, PageTo = 1 }).Items ?? new List<ServiceGoodInfo>()).Select(g => g.Name).ToList();
			// Only the first bill exists so far, and its service is not a good.
			Assert.Equal(new[] { "Болт" }, goods(null, false));

			Bill(id, new DateTime(2024, 6, 1), BillPaymentStatus.NotPaid, 8, Item("Гайка", DocItemType.Good, 7, 10));
			Waybill(id, new DateTime(2024, 6, 2), Item("Гвоздь", DocItemType.Good, 10, 2));
			// Goods come from both bills and the waybill. The cache gives the same names, and the
			// filter ignores case.
			Assert.Equal(new[] { "Болт", "Гайка", "Гвоздь" }, goods(null, false));
			Assert.Equal(new[] { "Болт", "Гайка", "Гвоздь" }, goods(null, true));
			Assert.Equal(new[] { "Гвоздь" }, goods("гв", false));

			Assert.Equal(new[] { "Монтаж" }, App.Ok(new ModelServicesCatalog { PageFrom = 1, PageTo = 1 }).Items.Select(s => s.Name));
			// The stock catalog lists only what the waybill supplied, not the bills' goods.
			Assert.Equal(new[] { "Гвоздь" }, App.Ok(new ModelStockGoodsCatalog { PageFrom = 1, PageTo = 1 }).Items.Select(s => s.Name));
			Assert.True(App.Ok(new ModelGetStocks { PageFrom = 1, PageTo = 1 }).Items.Single().IsMain);

			var projects = App.Ok(new ModelGetProjectsList { PageFrom = 1, PageTo = 1 });
			// The projects are the ids set on the bills, 7 and 8.
			Assert.Equal(new[] { 7, 8 }, projects.Items.Select(p => p.Id).OrderBy(p => p));
			Assert.Equal(new[] { "П-8" }, App.Ok(new ModelGetProjectsList { TextFilter = "П-8", PageFrom = 1, PageTo = 1 }).Items.Select(p => p.Number));
		}

		[Fact]
		public void DemoSalesAndDashboardReadTheSavedDocuments()
		{
			App.SignInDemo();
			Bill(1, new DateTime(2024, 5, 1), BillPaymentStatus.NotPaid, 0, Item("Болт", DocItemType.Good, 2, 50));
			Waybill(1, new DateTime(2024, 6, 2), Item("Гвоздь", DocItemType.Good, 10, 2));
			Waybill(2, new DateTime(2024, 6, 3), Item("Гвоздь", DocItemType.Good, 1, 2));

			// Only the waybill for contractor 1 counts, 10 x 2 = 20; the waybill for contractor 2
			// does not.
			Assert.Equal(20.0, Sales(1).ProvidedGoodsSum);
			var last = App.Ok(new ModelGetLastDocumentsInfo()).LastDocumentsInfo;
			Assert.Equal(new[] { 1, 0, 2 }, new[] { last.BillCount, last.StatementCount, last.WaybillCount });

			// In demo, these catalog, stock and project requests only have to succeed.
			App.Ok(new ModelGoodsCatalog { PageFrom = 1, PageTo = 1 });
			App.Ok(new ModelServicesCatalog { PageFrom = 1, PageTo = 1 });
			App.Ok(new ModelStockGoodsCatalog { PageFrom = 1, PageTo = 1 });
			App.Ok(new ModelGetStocks { PageFrom = 1, PageTo = 1 });
			App.Ok(new ModelGetProjectsList { PageFrom = 1, PageTo = 1 });
		}
	}
}

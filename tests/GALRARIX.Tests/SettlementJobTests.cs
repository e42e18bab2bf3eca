/*
 * Sends settlement account, bank statement, address directory and firm requisites requests the way
 * the UI does. It checks the replies for the server account and then for the demo account. Each
 * helper wraps one request and turns a null item list into an empty one. Accounts and Operations
 * ask for one page at a time, with fromCache or forceUpdate set in the header, so the tests can
 * see which replies replace the kept first page. The paging test changes the service's page size,
 * calls App.Init, and restores both in finally.
 */
using System.Collections.Generic;
using System.Linq;
using EventsAndModels;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>
	/// Settlement accounts, bank statements, the address directory and the firm requisites, sent as
	/// the UI sends them.
	/// </summary>
	public class SettlementJobTests
	{
		/// <summary>
		/// Primorsk is used as the city code for street lookups, and Morskaya as the street code
		/// for post index lookups.
		/// </summary>
		const string Primorsk = "9900000100000", Morskaya = "99000001000000001";

		static int FirmId()
		{
			// Saved accounts are tied to the firm of the signed-in account.
			return App.Ok(new ModelFirmAccountInfo()).FirmAccountInfo.FirmId;
		}

		static SettlementAccountInfo Save(int firmId, string number, bool primary = false)
		{
			// BankId 1 is filled in because a request with no bank is refused with
			// InvalidArgument.
			return App.Ok(new ModelSaveSettlementAccount { SettlementAccountInfo = new SettlementAccountInfo { FirmId = firmId, BankId = 1, SettlementNumber = number, IsPrimary = primary } }).SettlementAccountInfo;
		}

		static List<SettlementAccountInfo> Accounts(bool fromCache = false, int page = 1, bool force = false)
		{
			// PageFrom equals PageTo, so one page comes back. force sets forceUpdate, and
			// fromCache asks for the kept page.
			var model = new ModelGetSettlementAccounts { requestHeader = new RequestHeader { fromCache = fromCache, forceUpdate = force }, PageFrom = page, PageTo = page };
			// Null Items becomes an empty list, so Count and Select work on an empty page.
			return App.Ok(model).Items ?? new List<SettlementAccountInfo>();
		}

		static List<SettlementAccountInfoWithBalance> WithBalance(bool fromCache = false)
		{
			return App.Ok(new ModelGetSettlementAccountsWithBalance { requestHeader = new RequestHeader { fromCache = fromCache } }).Items ?? new List<SettlementAccountInfoWithBalance>();
		}

		static ModelGetSettlementAccountOperations Operations(int id, string filter = null, int page = 1, bool force = false)
		{
			return App.Ok(new ModelGetSettlementAccountOperations { requestHeader = new RequestHeader { forceUpdate = force }, Id = id, TextFilter = filter, PageFrom = page, PageTo = page });
		}

		[Fact]
		public void GetSettlementAccountsListsTheSavedAccounts()
		{
			App.SignInServer();
			int firm = FirmId();
			Save(firm, "40702810900000000001");
			Save(firm, "40702810900000000002", true);

			var items = Accounts();
			// Accounts come back in save order, and only the second one is primary.
			Assert.Equal(new[] { "40702810900000000001", "40702810900000000002" }, items.Select(a => a.SettlementNumber));
			Assert.Equal(new[] { false, true }, items.Select(a => a.IsPrimary));
		}

		[Fact]
		public void GetSettlementAccountsWithBalanceCarriesEachStatementStatus()
		{
			App.SignInServer();
			int firm = FirmId();
			var a = Save(firm, "40702810900000000001");
			var b = Save(firm, "40702810900000000002");
			// Only b gets a statement request, so each account must report its own status.
			App.Ok(new ModelRequestBankStatementForSettlementAccount { Id = b.Id });

			var items = WithBalance();
			Assert.Equal(BankStatementRequestStatus.NoBankRequest, items.Single(i => i.Id == a.Id).BankStatementRequestStatus);
			Assert.Equal(BankStatementRequestStatus.BankRequestPending, items.Single(i => i.Id == b.Id).BankStatementRequestStatus);
		}

		[Fact]
		public void GetSettlementAccountOperationsListsOneAccountFilteredByName()
		{
			string user = App.SignInServer();
			int firm = FirmId();
			var a = Save(firm, "40702810900000000001");
			var b = Save(firm, "40702810900000000002");
			// Operations are added through the service helper, not by a request.
			App.Service.AddBankOperation(user, a.Id, "Оплата по счёту 1");
			App.Service.AddBankOperation(user, a.Id, "Возврат");
			App.Service.AddBankOperation(user, a.Id, "Оплата по счёту 2");
			App.Service.AddBankOperation(user, b.Id, "Оплата аренды");

			Assert.Equal(3, Operations(a.Id).Items.Count);
			// The filter " оплата " is trimmed and matched without case. The matching operation on
			// account b is not listed because the list covers one account.
			Assert.Equal(new[] { "Оплата по счёту 1", "Оплата по счёту 2" }, Operations(a.Id, " оплата ").Items.Select(o => o.OperationName));
			// Id 999 has no account behind it.
			Assert.Equal((int)ErrorCode.ServerError, App.Error(new ModelGetSettlementAccountOperations { Id = 999, PageFrom = 1, PageTo = 1 }));
		}

		[Fact]
		public void RequestBankStatementAndGetAllBankStatementReportThePendingRequest()
		{
			App.SignInServer();
			var a = Save(FirmId(), "40702810900000000001");
			// Before any request, the combined status is NoBankRequest.
			Assert.Equal((int)BankStatementRequestStatus.NoBankRequest, App.Ok(new ModelGetAllBankStatement()).RequestStatus);

			var reply = App.Ok(new ModelRequestBankStatementForSettlementAccount { Id = a.Id, SettlementNumber = a.SettlementNumber });
			Assert.Equal(BankStatementRequestStatus.BankRequestPending, reply.BankStatementRequestStatus);
			Assert.Contains(a.SettlementNumber, reply.RequestStatusMessage);
			Assert.True(reply.BankStatementEstimate > 0);
			Assert.Equal((int)BankStatementRequestStatus.BankRequestPending, App.Ok(new ModelGetAllBankStatement()).RequestStatus);
			// Requesting a statement for an unknown id fails with ServerError.
			Assert.Equal((int)ErrorCode.ServerError, App.Error(new ModelRequestBankStatementForSettlementAccount { Id = 999 }));
		}

		[Fact]
		public void SaveSettlementAccountIssuesAnIdAndChecksItsFields()
		{
			App.SignInServer();
			int firm = FirmId();
			var saved = Save(firm, "40702810900000000001");
			Assert.True(saved.Id > 0);
			saved.SettlementNumber = "40702810900000000009";
			// Saving with the issued Id edits the same account, so the list still has one account,
			// now with the new number.
			Assert.Equal(saved.Id, App.Ok(new ModelSaveSettlementAccount { SettlementAccountInfo = saved }).SettlementAccountInfo.Id);
			Assert.Equal("40702810900000000009", Accounts().Single().SettlementNumber);

			// An empty number gives NullArgument, a BankId left at 0 gives InvalidArgument, and
			// the three-digit number ends as ServerError.
			Assert.Equal((int)ErrorCode.NullArgument, App.Error(new ModelSaveSettlementAccount { SettlementAccountInfo = new SettlementAccountInfo { FirmId = firm, BankId = 1, SettlementNumber = "" } }));
			Assert.Equal((int)ErrorCode.InvalidArgument, App.Error(new ModelSaveSettlementAccount { SettlementAccountInfo = new SettlementAccountInfo { FirmId = firm, SettlementNumber = "40702810900000000002" } }));
			Assert.Equal((int)ErrorCode.ServerError, App.Error(new ModelSaveSettlementAccount { SettlementAccountInfo = new SettlementAccountInfo { FirmId = firm, BankId = 1, SettlementNumber = "123" } }));
		}

		[Fact]
		public void DeleteSettlementAccountRemovesItFromTheListAndTheCachedLists()
		{
			App.SignInServer();
			int firm = FirmId();
			var a = Save(firm, "40702810900000000001");
			var b = Save(firm, "40702810900000000002");
			Assert.Equal(2, Accounts().Count);
			Assert.Equal(2, WithBalance().Count);

			App.Ok(new ModelDeleteSettlementAccount { FirmId = firm, Id = b.Id });
			// The cached lists no longer offer the deleted account.
			Assert.DoesNotContain(Accounts(fromCache: true), i => i.Id == b.Id);
			Assert.DoesNotContain(WithBalance(fromCache: true), i => i.Id == b.Id);
			Assert.Equal(new[] { a.Id }, Accounts().Select(i => i.Id));
			// A delete with no Id (0) is InvalidArgument.
			Assert.Equal((int)ErrorCode.InvalidArgument, App.Error(new ModelDeleteSettlementAccount { FirmId = firm }));
		}

		[Fact]
		public void ListsArePagedByItemsOnPage()
		{
			string user = App.SignInServer();
			int firm = FirmId();
			// The configuration's paging reaches the settings and the lists.
			App.Service.ItemsOnPage = 2;
			try
			{
				// Init reloads the settings, so ModelGetSettings reports the new page size.
				App.Init();
				Assert.Equal(2, App.Ok(new ModelGetSettings()).ItemsOnPage);
				var a = Save(firm, "40702810900000000001");
				Save(firm, "40702810900000000002");
				Save(firm, "40702810900000000003");
				for (int i = 1; i <= 3; i++)
					App.Service.AddBankOperation(user, a.Id, "Операция " + i);

				Assert.Equal(2, Accounts().Count);
				// Three accounts at 2 per page leave only the third account on page 2.
				Assert.Equal(new[] { "40702810900000000003" }, Accounts(page: 2).Select(i => i.SettlementNumber));
				// A forced later page leaves the kept first page.
				Accounts(page: 2, force: true);
				Assert.Equal(2, Accounts(fromCache: true).Count);
				var page2 = Operations(a.Id, page: 2);
				Assert.Equal(new[] { "Операция 3" }, page2.Items.Select(o => o.OperationName));
				// Three operations make two pages, and the second page holds only the third
				// operation.
				Assert.Equal(2, page2.TotalPages);
				// A filtered answer leaves the account's page count.
				Assert.Equal(2, Operations(a.Id).TotalPages);
				// Only one operation matches the filter, so the filtered reply reports one page.
				Assert.Equal(1, Operations(a.Id, "операция 1").TotalPages);
				// A forced filtered answer or later page leaves the account's kept first page.
				Operations(a.Id, "операция 1", force: true);
				Operations(a.Id, page: 2, force: true);
				// After the forced requests, the kept first page still reports two pages and holds
				// the first two operations.
				var kept = App.Ok(new ModelGetSettlementAccountOperations { requestHeader = new RequestHeader { fromCache = true }, Id = a.Id, PageFrom = 1, PageTo = 1 });
				Assert.Equal(2, kept.TotalPages);
				Assert.Equal(new[] { "Операция 1", "Операция 2" }, kept.Items?.Select(o => o.OperationName));
			}
			finally
			{
				// The default is restored and Init runs again, so later tests see the normal page
				// size even after a failure.
				App.Service.ItemsOnPage = Constants.ItemsOnPageDefault;
				App.Init();
			}
		}

		[Fact]
		public void AddressDirectoryAnswersFilteredByTheRequest()
		{
			App.SignInServer();
			// The filter "при" ignores case and matches two of the three cities; an empty filter
			// returns all three.
			Assert.Equal(new[] { "Приморск", "Приозёрный" }, App.Ok(new ModelGetCityList { TextFilter = "при" }).Items.Select(c => c.FormalName));
			Assert.Equal(3, App.Ok(new ModelGetCityList { TextFilter = "" }).Items.Count);

			Assert.Equal(new[] { "Морская", "Маячная" }, App.Ok(new ModelGetStreetList { CityCode = Primorsk, TextFilter = "М" }).Items.Select(s => s.FormalName));
			// An empty street filter gives null Items rather than an empty list.
			Assert.Null(App.Ok(new ModelGetStreetList { CityCode = Primorsk, TextFilter = "" }).Items);
			// A request with no city code is NullArgument.
			Assert.Equal((int)ErrorCode.NullArgument, App.Error(new ModelGetStreetList { TextFilter = "М" }));

			// The post index depends on the house number within the street.
			Assert.Equal("690101", App.Ok(new ModelGetPostIndex { Code = Morskaya, House = "12" }).PostIndex);
			Assert.Equal("690102", App.Ok(new ModelGetPostIndex { Code = Morskaya, House = "41" }).PostIndex);
			// An unknown code gives ServerError, and a missing code gives NullArgument.
			Assert.Equal((int)ErrorCode.ServerError, App.Error(new ModelGetPostIndex { Code = "1", House = "12" }));
			Assert.Equal((int)ErrorCode.NullArgument, App.Error(new ModelGetPostIndex { House = "12" }));
		}

		[Fact]
		public void FirmRequisitesAreReadSavedAndShared()
		{
			App.SignInServer();
			int firm = FirmId();
			Assert.Equal("+79990000000", App.Ok(new ModelGetFirmRequisites { FirmId = firm }).FirmRequisitesInfo.Phone);

			var saved = App.Ok(new ModelSaveFirmRequisites { FirmRequisitesInfo = new FirmRequisitesInfo { FirmId = firm, Phone = "+7 (495) 111-22-33" } });
			// The saved phone comes back with spaces, brackets and dashes removed, and a cached
			// read returns the new value.
			Assert.Equal("+74951112233", saved.FirmRequisitesInfo.Phone);
			Assert.Equal("+74951112233", App.Ok(new ModelGetFirmRequisites { requestHeader = new RequestHeader { fromCache = true }, FirmId = firm }).FirmRequisitesInfo.Phone);

			// A unique subject picks this test's mail out of the shared outbox.
			string subject = "Реквизиты " + System.Guid.NewGuid();
			App.Ok(new ModelShareFirmRequisites { FirmId = firm, Addresses = new List<string> { "a@example.org", "b@example.org" }, Subject = subject });
			var mail = App.Service.Outbox.Single(m => m.Subject == subject);
			Assert.Equal(new[] { "a@example.org", "b@example.org" }, mail.To);
			Assert.Contains("+74951112233", mail.Body);
			// Sharing without a subject, or saving without requisites, is NullArgument.
			Assert.Equal((int)ErrorCode.NullArgument, App.Error(new ModelShareFirmRequisites { FirmId = firm, Addresses = new List<string> { "a@example.org" } }));
			Assert.Equal((int)ErrorCode.NullArgument, App.Error(new ModelSaveFirmRequisites()));
		}

		[Fact]
		public void DemoModeReadsTheDemoDatabaseAndRefusesServerJobs()
		{
			App.SignInDemo();
			// The demo database holds two accounts, and none has a statement request.
			Assert.Equal(2, Accounts().Count);
			var balances = WithBalance();
			Assert.Equal(Accounts().Select(a => a.Id), balances.Select(a => a.Id));
			Assert.All(balances, a => Assert.Equal(BankStatementRequestStatus.NoBankRequest, a.BankStatementRequestStatus));
			// In demo mode a request still reports pending, with an estimate of 10.
			var request = App.Ok(new ModelRequestBankStatementForSettlementAccount { Id = 1 });
			Assert.Equal(BankStatementRequestStatus.BankRequestPending, request.BankStatementRequestStatus);
			Assert.Equal(10, request.BankStatementEstimate);
			Assert.Equal((int)BankStatementRequestStatus.BankRequestPending, App.Ok(new ModelGetAllBankStatement()).RequestStatus);
			Assert.Equal(FirmId(), App.Ok(new ModelGetFirmRequisites()).FirmRequisitesInfo.FirmId);
			// A street list without a filter is answered. Each request below, filtered lookups,
			// saves, deletes and shares, is refused with NotAllowedInDemo.
			Assert.Null(App.Ok(new ModelGetStreetList { CityCode = Primorsk }).Items);

			int refused = (int)ErrorCode.NotAllowedInDemo;
			Assert.Equal(refused, App.Error(new ModelSaveSettlementAccount { SettlementAccountInfo = new SettlementAccountInfo { FirmId = 1, BankId = 1, SettlementNumber = "40702810900000000001" } }));
			Assert.Equal(refused, App.Error(new ModelDeleteSettlementAccount { FirmId = 1, Id = 1 }));
			Assert.Equal(refused, App.Error(new ModelGetCityList { TextFilter = "При" }));
			Assert.Equal(refused, App.Error(new ModelGetStreetList { CityCode = Primorsk, TextFilter = "М" }));
			Assert.Equal(refused, App.Error(new ModelGetPostIndex { Code = Morskaya }));
			Assert.Equal(refused, App.Error(new ModelSaveFirmRequisites { FirmRequisitesInfo = new FirmRequisitesInfo { FirmId = 1, Phone = "1" } }));
			Assert.Equal(refused, App.Error(new ModelShareFirmRequisites { FirmId = 1, Addresses = new List<string> { "a@example.org" }, Subject = "s" }));
		}
	}
}

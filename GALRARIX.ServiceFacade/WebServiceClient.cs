/*
 * Wraps each web service operation as one method that names a path of the form "Area/CallName" and
 * hands it, with the request object, to the private Call helper. Call appends the path to Endpoint
 * and collects headers through GetHeaders at that moment. It then passes both, with the fixed
 * service login and password, to NetHelper.InvokeJsonSvc and returns that task unchanged. Endpoint
 * is read on every call, so it must be set before the first one; the access token is read from
 * Persistents each time.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;

namespace GALRARIX.ServiceFacade
{
	/// <summary>
	/// Client of the accounting web service. Every call posts its request contract as JSON to
	/// Endpoint + "Area/CallName" and reads the reply contract back; a reply with ErrorCode != 0 is
	/// returned as it is (the DALs turn it into ServerErrorException).
	/// </summary>
	public class WebServiceClient
	{
		/// <summary>
		/// Name of the HTTP header that carries the access token of the signed-in user.
		/// </summary>
		public const string AccessTokenHeader = "AccessToken";

		/// <summary>
		/// Each path is appended to this base address by plain concatenation, so it needs its
		/// trailing slash. An Endpoint ending in "api/" gives "api/Bills/GetBill", while one ending
		/// in "api" gives "apiBills/GetBill". A null Endpoint leaves only the bare path.
		/// </summary>
		public string Endpoint { get; set; }

		/// <summary>
		/// Headers of every service call: the access token, once the user has signed in.
		/// </summary>
		public static Dictionary<string, string> GetHeaders()
		{
			// A new dictionary is built on every call, so changes one caller makes to it never
			// reach other calls.
			var headers = new Dictionary<string, string>();
			// The token is read on every call, so signing in or out takes effect on the next
			// request; while the token is null or empty, no token header is sent at all.
			if (!string.IsNullOrEmpty(Persistents.AccessToken))
				headers[AccessTokenHeader] = Persistents.AccessToken;
			return headers;
		}

		/// <summary>
		/// Returns NetHelper's task as it is, without awaiting it or looking at the reply; the T
		/// that each wrapper chooses must be the reply type of that path.
		/// </summary>
		private Task<T> Call<T>(string path, object request)
		{
			// The service login and password from Constants go with every call, whoever is signed
			// in; the per-user identity travels only in the token header.
			return NetHelper.InvokeJsonSvc<T>(Endpoint + path, request, false, GetHeaders(), Constants.ServiceLogin, Constants.ServicePassword);
		}

		/// <summary>
		/// Each wrapper below only names its path and reply type. The path string becomes part of
		/// the URL, so renaming a method leaves its route unchanged, but editing the string changes
		/// the route.
		/// </summary>
		public Task<ConfigurationContract> GetConfig(ConfigurationRequestContract req) { return Call<ConfigurationContract>("Config/GetConfig", req); }

		public Task<BanksContract> GetBanksDictionary(BanksRequestContract req) { return Call<BanksContract>("Dictionaries/GetBanksDictionary", req); }
		/// <summary>
		/// Both measure-unit calls take the same request contract and return MeasureUnitsContract;
		/// only the path differs between them.
		/// </summary>
		public Task<MeasureUnitsContract> GetMesuareUnitsDictionary(MeasureUnitsRequestContract req) { return Call<MeasureUnitsContract>("Dictionaries/GetMesuareUnitsDictionary", req); }
		public Task<MeasureUnitsContract> GetUserMesuareUnits(MeasureUnitsRequestContract req) { return Call<MeasureUnitsContract>("Dictionaries/GetUserMesuareUnits", req); }

		public Task<RegisterAccountContract> RegisterAccount(RegisterAccountRequestContract req) { return Call<RegisterAccountContract>("Account/RegisterAccount", req); }
		public Task<UserInfoContract> GetUserInfo(UserInfoRequestContract req) { return Call<UserInfoContract>("Account/GetUserInfo", req); }
		public Task<FirmAccountInfoContract> GetFirmAccountInfo(FirmAccountInfoRequestContract req) { return Call<FirmAccountInfoContract>("Account/GetFirmAccountInfo", req); }

		public Task<GetFirmRequisitesContract> GetFirmRequisites(GetFirmRequisitesRequestContract req) { return Call<GetFirmRequisitesContract>("Firm/GetFirmRequisites", req); }
		public Task<SaveFirmRequisitesContract> SaveFirmRequisites(SaveFirmRequisitesRequestContract req) { return Call<SaveFirmRequisitesContract>("Firm/SaveFirmRequisites", req); }
		public Task<ShareFirmRequisitesContract> ShareFirmRequisites(ShareFirmRequisitesRequestContract req) { return Call<ShareFirmRequisitesContract>("Firm/ShareFirmRequisites", req); }

		/// <summary>
		/// The contractor group has list, single-read, save and delete calls, the same pattern the
		/// bill, statement and waybill groups below follow, plus a sales call.
		/// </summary>
		public Task<ContractorsContract> GetContractorList(ContractorsRequestContract req) { return Call<ContractorsContract>("Contractors/GetContractorList", req); }
		public Task<GetContractorContract> GetContractor(GetContractorRequestContract req) { return Call<GetContractorContract>("Contractors/GetContractor", req); }
		public Task<SaveContractorContract> SaveContractor(SaveContractorRequestContract req) { return Call<SaveContractorContract>("Contractors/SaveContractor", req); }
		public Task<DeleteContractorContract> DeleteContractor(DeleteContractorRequestContract req) { return Call<DeleteContractorContract>("Contractors/DeleteContractor", req); }
		public Task<GetContractorSalesContract> GetContractorSales(GetContractorSalesRequestContract req) { return Call<GetContractorSalesContract>("Contractors/GetContractorSales", req); }

		/// <summary>
		/// These three routes sit in the shared Documents area rather than under one document type.
		/// </summary>
		public Task<GetNewNumberContract> GetNewNumber(GetNewNumberRequestContract req) { return Call<GetNewNumberContract>("Documents/GetNewNumber", req); }
		public Task<GetLastDocumentsInfoContract> GetLastDocumentsInfo(GetLastDocumentsInfoRequestContract req) { return Call<GetLastDocumentsInfoContract>("Documents/GetLastDocumentsInfo", req); }
		public Task<SendDocByEmailContract> SendDocByEmail(SendDocByEmailRequestContract req) { return Call<SendDocByEmailContract>("Documents/SendDocByEmail", req); }

		public Task<GetBillsContract> GetBills(GetBillsRequestContract req) { return Call<GetBillsContract>("Bills/GetBills", req); }
		public Task<GetBillContract> GetBill(GetBillRequestContract req) { return Call<GetBillContract>("Bills/GetBill", req); }
		public Task<SaveBillContract> SaveBill(SaveBillRequestContract req) { return Call<SaveBillContract>("Bills/SaveBill", req); }
		public Task<DeleteBillContract> DeleteBill(DeleteBillRequestContract req) { return Call<DeleteBillContract>("Bills/DeleteBill", req); }
		/// <summary>
		/// Among the document groups here, only bills have a separate status-setting route.
		/// </summary>
		public Task<SetBillStatusContract> SetBillStatus(SetBillStatusRequestContract req) { return Call<SetBillStatusContract>("Bills/SetBillStatus", req); }

		public Task<GetStatementsContract> GetStatements(GetStatementsRequestContract req) { return Call<GetStatementsContract>("Statements/GetStatements", req); }
		public Task<GetStatementContract> GetStatement(GetStatementRequestContract req) { return Call<GetStatementContract>("Statements/GetStatement", req); }
		public Task<SaveStatementContract> SaveStatement(SaveStatementRequestContract req) { return Call<SaveStatementContract>("Statements/SaveStatement", req); }
		public Task<DeleteStatementContract> DeleteStatement(DeleteStatementRequestContract req) { return Call<DeleteStatementContract>("Statements/DeleteStatement", req); }

		public Task<GetWaybillsContract> GetWaybills(GetWaybillsRequestContract req) { return Call<GetWaybillsContract>("Waybills/GetWaybills", req); }
		public Task<GetWaybillContract> GetWaybill(GetWaybillRequestContract req) { return Call<GetWaybillContract>("Waybills/GetWaybill", req); }
		public Task<SaveWaybillContract> SaveWaybill(SaveWaybillRequestContract req) { return Call<SaveWaybillContract>("Waybills/SaveWaybill", req); }
		public Task<DeleteWaybillContract> DeleteWaybill(DeleteWaybillRequestContract req) { return Call<DeleteWaybillContract>("Waybills/DeleteWaybill", req); }

		public Task<GetGoodsAndServiceCatalogContract> GetGoodsAndServiceCatalog(GetGoodsAndServiceCatalogRequestContract req) { return Call<GetGoodsAndServiceCatalogContract>("Catalogs/GetGoodsAndServiceCatalog", req); }
		public Task<GetStockGoodsCatalogContract> GetStockGoodsCatalog(GetStockGoodsCatalogRequestContract req) { return Call<GetStockGoodsCatalogContract>("Catalogs/GetStockGoodsCatalog", req); }
		public Task<GetStocksContract> GetStocks(GetStocksRequestContract req) { return Call<GetStocksContract>("Catalogs/GetStocks", req); }
		public Task<GetProjectsListContract> GetProjectsList(GetProjectsListRequestContract req) { return Call<GetProjectsListContract>("Catalogs/GetProjectsList", req); }

		public Task<GetSettlementAccountsContract> GetSettlementAccounts(GetSettlementAccountsRequestContract req) { return Call<GetSettlementAccountsContract>("SettlementAccounts/GetSettlementAccounts", req); }
		public Task<GetSettlementAccountsWithBalanceContract> GetSettlementAccountsWithBalance(GetSettlementAccountsWithBalanceRequestContract req) { return Call<GetSettlementAccountsWithBalanceContract>("SettlementAccounts/GetSettlementAccountsWithBalance", req); }
		public Task<GetSettlementAccountOperationsContract> GetSettlementAccountOperations(GetSettlementAccountOperationsRequestContract req) { return Call<GetSettlementAccountOperationsContract>("SettlementAccounts/GetSettlementAccountOperations", req); }
		public Task<SaveSettlementAccountContract> SaveSettlementAccount(SaveSettlementAccountRequestContract req) { return Call<SaveSettlementAccountContract>("SettlementAccounts/SaveSettlementAccount", req); }
		public Task<DeleteSettlementAccountContract> DeleteSettlementAccount(DeleteSettlementAccountRequestContract req) { return Call<DeleteSettlementAccountContract>("SettlementAccounts/DeleteSettlementAccount", req); }
		public Task<RequestBankStatementForSettlementAccountContract> RequestBankStatementForSettlementAccount(RequestBankStatementForSettlementAccountRequestContract req) { return Call<RequestBankStatementForSettlementAccountContract>("SettlementAccounts/RequestBankStatementForSettlementAccount", req); }
		/// <summary>
		/// The method posts to the plural GetAllBankStatements path but takes and returns the
		/// singular GetAllBankStatement contracts.
		/// </summary>
		public Task<GetAllBankStatementContract> GetAllBankStatements(GetAllBankStatementRequestContract req) { return Call<GetAllBankStatementContract>("SettlementAccounts/GetAllBankStatements", req); }

		/// <summary>
		/// The address lookups post to the Address area in the same way as the other calls.
		/// </summary>
		public Task<GetCityListContract> GetCityList(GetCityListRequestContract req) { return Call<GetCityListContract>("Address/GetCityList", req); }
		public Task<GetStreetListContract> GetStreetList(GetStreetListRequestContract req) { return Call<GetStreetListContract>("Address/GetStreetList", req); }
		public Task<GetPostIndexContract> GetPostIndex(GetPostIndexRequestContract req) { return Call<GetPostIndexContract>("Address/GetPostIndex", req); }
	}
}

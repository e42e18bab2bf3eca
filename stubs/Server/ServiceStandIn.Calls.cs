// Stand-in for the accounting web service: the calls of WebServiceClient, each answered from the
// data the stand-in holds (see ServiceStandIn.cs for the URL scheme and the error convention).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using EventsAndModels;
using GALRARIX.BusinessLogics;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;

namespace Server
{
	public partial class ServiceStandIn
	{
		/// <summary>How many documents of each kind GetLastDocumentsInfo lists.</summary>
		private const int LastDocumentsCount = 3;

		/// <summary>Seconds the (simulated) bank takes to prepare a requested statement.</summary>
		private const int BankStatementSeconds = 60;

		private void AddServiceCalls()
		{
			On<ConfigurationRequestContract, ConfigurationContract>("Config/GetConfig", (r, a) => Configuration(), signedIn: false);

			On<BanksRequestContract, BanksContract>("Dictionaries/GetBanksDictionary", (r, a) => new BanksContract { Items = Signed(r.Signature, Directories.Banks) }, signedIn: false);
			On<MeasureUnitsRequestContract, MeasureUnitsContract>("Dictionaries/GetMesuareUnitsDictionary", (r, a) => new MeasureUnitsContract { Items = Signed(r.Signature, Directories.MeasureUnits) }, signedIn: false);
			On<MeasureUnitsRequestContract, MeasureUnitsContract>("Dictionaries/GetUserMesuareUnits", (r, a) => new MeasureUnitsContract { Items = Signed(r.Signature, UserMeasureUnits(a)) });

			On<RegisterAccountRequestContract, RegisterAccountContract>("Account/RegisterAccount", (r, a) => Register(r), signedIn: false);
			On<UserInfoRequestContract, UserInfoContract>("Account/GetUserInfo", (r, a) => new UserInfoContract { UserInfo = new UserInfo { UserName = a.UserName }, UserRights = new List<UserRightInfo>() });
			On<FirmAccountInfoRequestContract, FirmAccountInfoContract>("Account/GetFirmAccountInfo", (r, a) => new FirmAccountInfoContract
			{
				FirmAccountInfo = new FirmAccountInfo { FirmId = a.FirmId, TaxetionSystem = a.TaxetionSystem.Select(t => (TaxetionSystem)t).ToList(), ChatEnabled = a.ChatEnabled }
			});

			On<GetFirmRequisitesRequestContract, GetFirmRequisitesContract>("Firm/GetFirmRequisites", (r, a) => new GetFirmRequisitesContract { FirmRequisitesInfo = Requisites(a, r.FirmId) });
			On<SaveFirmRequisitesRequestContract, SaveFirmRequisitesContract>("Firm/SaveFirmRequisites", SaveRequisites);
			On<ShareFirmRequisitesRequestContract, ShareFirmRequisitesContract>("Firm/ShareFirmRequisites", (r, a) =>
			{
				var requisites = Requisites(a, r.FirmId);
				Mail(r.Addresses, r.Subject, "Реквизиты организации " + a.UserName + ", телефон " + requisites.Phone);
				return new ShareFirmRequisitesContract();
			});

			On<ContractorsRequestContract, ContractorsContract>("Contractors/GetContractorList", (r, a) =>
				Page<ContractorsContract, ContractorInfo>(SortContractors(a, FilterHelper.FilterContractorsByTextFilter(a.Contractors, r.TextFilter), r.SortingType), r.RecOffset, r.RecOnPage));
			On<GetContractorRequestContract, GetContractorContract>("Contractors/GetContractor", (r, a) => new GetContractorContract { ContractorInfo = ContractorOf(a, r.Id) });
			On<SaveContractorRequestContract, SaveContractorContract>("Contractors/SaveContractor", (r, a) => new SaveContractorContract { ContractorInfo = SaveContractor(a, r.ContractorInfo) });
			On<DeleteContractorRequestContract, DeleteContractorContract>("Contractors/DeleteContractor", DeleteContractor);
			On<GetContractorSalesRequestContract, GetContractorSalesContract>("Contractors/GetContractorSales", ContractorSales);

			On<GetNewNumberRequestContract, GetNewNumberContract>("Documents/GetNewNumber", (r, a) => new GetNewNumberContract { NewNumber = NewNumber(a, (DocType)r.DocType) });
			On<GetLastDocumentsInfoRequestContract, GetLastDocumentsInfoContract>("Documents/GetLastDocumentsInfo", (r, a) => LastDocuments(a));
			On<SendDocByEmailRequestContract, SendDocByEmailContract>("Documents/SendDocByEmail", (r, a) =>
			{
				dynamic doc = DocumentOf(a, (DocType)r.DocType, r.DocId);
				Mail(r.Addresses, r.Subject, r.Message + "\n[" + (DocType)r.DocType + " " + (string)doc.Name + ", " + (AttachType)r.AttachType + "]");
				return new SendDocByEmailContract();
			});

			On<GetBillsRequestContract, GetBillsContract>("Bills/GetBills", (r, a) =>
			{
				var bills = FilterHelper.FilterBillsByTextFilter(a.Bills, r.TextFilter);
				bills = FilterHelper.FilterBillsByPaymentStatus(bills, (BillListStatus)r.PaymentStatus);
				bills = FilterHelper.FilterBillsByContractorAndProject(bills, r.ContractorId, r.ProjectId);
				bills = FilterHelper.FilterBillsByBeginEndDate(bills, Date(r.BeginDate, false), Date(r.EndDate, true));
				return Page<GetBillsContract, BillInfo>(bills.OrderByDescending(b => b.BillDate).ThenByDescending(b => b.Id), r.RecOffset, r.RecOnPage);
			});
			On<GetBillRequestContract, GetBillContract>("Bills/GetBill", (r, a) => new GetBillContract { BillInfo = (BillInfo)DocumentOf(a, DocType.Bill, r.Id) });
			On<SaveBillRequestContract, SaveBillContract>("Bills/SaveBill", (r, a) => new SaveBillContract { Id = SaveDocument(a, a.Bills, r.BillInfo, DocType.Bill) });
			On<DeleteBillRequestContract, DeleteBillContract>("Bills/DeleteBill", (r, a) =>
			{
				var bill = (BillInfo)DocumentOf(a, DocType.Bill, r.Id);
				if (a.Statements.Any(s => s.BillId == bill.Id) || a.Waybills.Any(w => w.BillId == bill.Id))
					throw new Fault(ServerErrorCodes.BillCanNotBeDeleted, "По счёту выставлены акты или накладные");
				a.Bills.Remove(bill);
				return new DeleteBillContract();
			});
			On<SetBillStatusRequestContract, SetBillStatusContract>("Bills/SetBillStatus", (r, a) =>
			{
				var bill = (BillInfo)DocumentOf(a, DocType.Bill, r.Id);
				if (!Enum.IsDefined(typeof(BillPaymentStatus), r.PaymentStatus))
					throw new Fault(ServerErrorCodes.InvalidObject, "Неизвестный статус оплаты " + r.PaymentStatus);
				bill.PaymentStatus = (BillPaymentStatus)r.PaymentStatus;
				return new SetBillStatusContract();
			});

			On<GetStatementsRequestContract, GetStatementsContract>("Statements/GetStatements", (r, a) =>
			{
				var statements = FilterHelper.FilterStatementsByTextFilter(a.Statements, r.TextFilter);
				statements = FilterHelper.FilterStatementsByStatementStatus(statements, (StatementListStatus)r.StatementListStatus);
				statements = FilterHelper.FilterStatementsByContractor(statements, r.ContractorId);
				statements = FilterHelper.FilterStatementsByBeginEndDate(statements, Date(r.BeginDate, false), Date(r.EndDate, true));
				return Page<GetStatementsContract, StatementInfo>(statements.OrderByDescending(s => s.StatementDate).ThenByDescending(s => s.Id), r.RecOffset, r.RecOnPage);
			});
			On<GetStatementRequestContract, GetStatementContract>("Statements/GetStatement", (r, a) => new GetStatementContract { StatementInfo = (StatementInfo)DocumentOf(a, DocType.Statement, r.Id) });
			On<SaveStatementRequestContract, SaveStatementContract>("Statements/SaveStatement", (r, a) => new SaveStatementContract { Id = SaveDocument(a, a.Statements, r.StatementInfo, DocType.Statement) });
			On<DeleteStatementRequestContract, DeleteStatementContract>("Statements/DeleteStatement", (r, a) =>
			{
				a.Statements.Remove((StatementInfo)DocumentOf(a, DocType.Statement, r.Id));
				return new DeleteStatementContract();
			});

			On<GetWaybillsRequestContract, GetWaybillsContract>("Waybills/GetWaybills", (r, a) =>
			{
				var waybills = FilterHelper.FilterWaybillsByTextFilter(a.Waybills, r.TextFilter);
				waybills = FilterHelper.FilterWaybillsByWaybillStatus(waybills, (WaybillListStatus)r.WaybillListStatus);
				waybills = FilterHelper.FilterWaybillsByContractor(waybills, r.ContractorId);
				waybills = FilterHelper.FilterWaybillsByBeginEndDate(waybills, Date(r.BeginDate, false), Date(r.EndDate, true));
				return Page<GetWaybillsContract, WaybillInfo>(waybills.OrderByDescending(w => w.WaybillDate).ThenByDescending(w => w.Id), r.RecOffset, r.RecOnPage);
			});
			On<GetWaybillRequestContract, GetWaybillContract>("Waybills/GetWaybill", (r, a) => new GetWaybillContract { WaybillInfo = (WaybillInfo)DocumentOf(a, DocType.WayBill, r.Id) });
			On<SaveWaybillRequestContract, SaveWaybillContract>("Waybills/SaveWaybill", (r, a) => new SaveWaybillContract { Id = SaveDocument(a, a.Waybills, r.WaybillInfo, DocType.WayBill) });
			On<DeleteWaybillRequestContract, DeleteWaybillContract>("Waybills/DeleteWaybill", (r, a) =>
			{
				a.Waybills.Remove((WaybillInfo)DocumentOf(a, DocType.WayBill, r.Id));
				return new DeleteWaybillContract();
			});

			// Catalogs are what the firm's documents contain: goods and services are the item names of
			// its documents, stock goods the goods of its waybills, projects those its bills name.
			On<GetGoodsAndServiceCatalogRequestContract, GetGoodsAndServiceCatalogContract>("Catalogs/GetGoodsAndServiceCatalog", (r, a) =>
			{
				if (r.Type != (int)DocItemType.Good && r.Type != (int)DocItemType.Service)
					throw new Fault(ServerErrorCodes.InvalidObject, "Неизвестный вид позиций " + r.Type);
				var names = Items(a.Bills.Cast<object>().Concat(a.Statements).Concat(a.Waybills)).Where(i => (int)i.Type == r.Type).Select(i => i.Name).Distinct();
				return Page<GetGoodsAndServiceCatalogContract, ServiceGoodInfo>(FilterHelper.FilterServiceGoodsByTextFilter(names.Select(n => new ServiceGoodInfo { Name = n }).ToList(), r.TextFilter), r.RecOffset, r.RecOnPage);
			});
			On<GetStockGoodsCatalogRequestContract, GetStockGoodsCatalogContract>("Catalogs/GetStockGoodsCatalog", (r, a) =>
			{
				var goods = Items(a.Waybills).Where(i => i.Type == DocItemType.Good).GroupBy(i => i.Name).Select(g => new StockGoodInfo { Id = g.First().Id, Name = g.Key }).ToList();
				return Page<GetStockGoodsCatalogContract, StockGoodInfo>(FilterHelper.FilterStockGoodsByTextFilter(goods, r.TextFilter), r.RecOffset, r.RecOnPage);
			});
			On<GetStocksRequestContract, GetStocksContract>("Catalogs/GetStocks", (r, a) => Page<GetStocksContract, StockInfo>(FilterHelper.FilterStocksByTextFilter(a.Stocks, r.TextFilter), r.RecOffset, r.RecOnPage));
			On<GetProjectsListRequestContract, GetProjectsListContract>("Catalogs/GetProjectsList", (r, a) =>
			{
				var projects = a.Bills.Where(b => b.ProjectId != 0).GroupBy(b => b.ProjectId).Select(g => new ProjectInfo
				{
					Id = g.Key, FirmId = a.FirmId, Name = g.First().ProjectName, Number = g.First().ProjectNumber, ContractorId = (int)g.First().ContractorId
				}).ToList();
				return Page<GetProjectsListContract, ProjectInfo>(FilterHelper.FilterProjectsByTextFilter(projects, r.TextFilter), r.RecOffset, r.RecOnPage);
			});

			On<GetSettlementAccountsRequestContract, GetSettlementAccountsContract>("SettlementAccounts/GetSettlementAccounts", (r, a) => Page<GetSettlementAccountsContract, SettlementAccountInfo>(a.SettlementAccounts, r.RecOffset, r.RecOnPage));
			On<GetSettlementAccountsWithBalanceRequestContract, GetSettlementAccountsWithBalanceContract>("SettlementAccounts/GetSettlementAccountsWithBalance", (r, a) =>
				Page<GetSettlementAccountsWithBalanceContract, SettlementAccountInfoWithBalance>(a.SettlementAccounts.Select(s => new SettlementAccountInfoWithBalance { Id = s.Id, BankStatementRequestStatus = StatementStatusOf(a, s.Id) }), 0, 0));
			On<GetSettlementAccountOperationsRequestContract, GetSettlementAccountOperationsContract>("SettlementAccounts/GetSettlementAccountOperations", (r, a) =>
			{
				var account = SettlementAccountOf(a, r.Id, r.SettlementNumber);
				var operations = a.Operations.Where(o => o.SettlementAccountId == account.Id).Select(o => o.Info).ToList();
				return Page<GetSettlementAccountOperationsContract, OperationInfo>(FilterHelper.FilterSettlementAccountOperationsByTextFilter(operations, r.TextFilter), r.RecOffset, r.RecOnPage);
			});
			On<SaveSettlementAccountRequestContract, SaveSettlementAccountContract>("SettlementAccounts/SaveSettlementAccount", (r, a) => new SaveSettlementAccountContract { Id = SaveSettlementAccount(a, r) });
			On<DeleteSettlementAccountRequestContract, DeleteSettlementAccountContract>("SettlementAccounts/DeleteSettlementAccount", (r, a) =>
			{
				OwnFirm(a, r.FirmId);
				var account = SettlementAccountOf(a, r.Id, null);
				a.SettlementAccounts.Remove(account);
				a.StatementRequests.Remove(account.Id);
				return new DeleteSettlementAccountContract();
			});
			On<RequestBankStatementForSettlementAccountRequestContract, RequestBankStatementForSettlementAccountContract>("SettlementAccounts/RequestBankStatementForSettlementAccount", (r, a) =>
			{
				var account = SettlementAccountOf(a, r.Id, r.SettlementNumber);
				a.StatementRequests[account.Id] = DateTime.Now;
				return new RequestBankStatementForSettlementAccountContract
				{
					BankStatementRequestStatus = StatementStatusOf(a, account.Id),
					RequestStatusMessage = "Запрос выписки по счёту " + account.SettlementNumber + " отправлен в банк",
					BankStatementEstimate = BankStatementSeconds
				};
			});
			On<GetAllBankStatementRequestContract, GetAllBankStatementContract>("SettlementAccounts/GetAllBankStatements", (r, a) =>
			{
				var statuses = a.SettlementAccounts.Select(s => StatementStatusOf(a, s.Id)).ToList();
				var status = statuses.Contains(BankStatementRequestStatus.BankRequestPending) ? BankStatementRequestStatus.BankRequestPending
					: statuses.Contains(BankStatementRequestStatus.BankRequestComplete) ? BankStatementRequestStatus.BankRequestComplete
					: BankStatementRequestStatus.NoBankRequest;
				return new GetAllBankStatementContract { RequestStatus = (int)status };
			});

			On<GetCityListRequestContract, GetCityListContract>("Address/GetCityList", (r, a) =>
			{
				var cities = Directories.Cities.Where(c => Starts(c.FormalName, r.TextFilter)).ToList();
				return new GetCityListContract { Items = cities, TotalCount = cities.Count };
			}, signedIn: false);
			On<GetStreetListRequestContract, GetStreetListContract>("Address/GetStreetList", (r, a) =>
			{
				if (!Directories.Cities.Any(c => c.Code == r.CityCode))
					throw new Fault(ServerErrorCodes.InvalidObject, "Город не найден: " + r.CityCode);
				var streets = Directories.Streets.Where(s => s.CityCode == r.CityCode && Starts(s.Street.FormalName, r.TextFilter)).Select(s => s.Street).ToList();
				return new GetStreetListContract { Items = streets, TotalCount = streets.Count };
			}, signedIn: false);
			On<GetPostIndexRequestContract, GetPostIndexContract>("Address/GetPostIndex", (r, a) => new GetPostIndexContract { PostIndex = Directories.PostIndex(r.Code, r.House) ?? throw new Fault(ServerErrorCodes.InvalidObject, "Адрес не найден") }, signedIn: false);

			// Helpdesk stand-in: its calls (users, tickets, posts, attachments) are answered under the
			// HelpdeskPath that the configuration reply names in ChatConfig (Helpdesk.cs).
		}

		#region Configuration and dictionaries

		/// <summary>Relative path of the helpdesk that ChatConfig.KayakoAPIURL names.</summary>
		public const string HelpdeskPath = "helpdesk/";

		/// <summary>Keys of the helpdesk's API, made per stand-in instance.</summary>
		private readonly string helpdeskKey = NewToken(), helpdeskSecret = NewToken();

		private ConfigurationContract Configuration()
		{
			return new ConfigurationContract
			{
				ConfigDate = DateTime.Now,
				APIVersion = "1",
				ItemsOnPage = ItemsOnPage,
				MaxItemsLoad = ItemsOnPage * Constants.MaxPagesLoadDefault,
				RefreshTokenExpiration = AccessTokenLifetime * 24 * 30,
				DictionaryHashes = new DictionaryHashesContract { BanksHash = HashOf(Directories.Banks), MeasureUnitsHash = HashOf(Directories.MeasureUnits) },
				HashExpirationMillis = AccessTokenLifetime * 1000L,
				ChatConfig = new ChatConfigContract
				{
					KayakoAPIURL = BaseUrl + HelpdeskPath,
					KayakoAPIKey = helpdeskKey,
					KayakoAPISecretKey = helpdeskSecret,
					KayakoChatTrialEnabled = false,
					KayakoTicketCreateDepartmentId = Directories.HelpdeskDepartmentId,
					KayakoTicketCreatePriorityId = Directories.HelpdeskPriorityId,
					KayakoTicketCreateTypeId = Directories.HelpdeskTypeId,
					KayakoTicketCreateStatusId = Directories.HelpdeskStatusId,
					KayakoFilterTicketDepartmentIds = new[] { Directories.HelpdeskDepartmentId },
					KayakoFilterTicketTypeIds = new[] { Directories.HelpdeskTypeId },
					KayakoFilterTicketStatusIds = new[] { Directories.HelpdeskStatusId }
				}
			};
		}

		/// <summary>Dictionaries are given only to a request signed by the app.</summary>
		private static List<T> Signed<T>(string signature, IEnumerable<T> items)
		{
			if (signature == null || signature.Length != 32 || !signature.All(Uri.IsHexDigit))
				throw new Fault(ServerErrorCodes.InvalidRequestSignature, "Неверная подпись запроса");
			return items.ToList();
		}

		/// <summary>The units of the dictionary that the firm's document items use.</summary>
		private IEnumerable<MeasureUnitInfo> UserMeasureUnits(Account account)
		{
			var used = Items(account.Bills.Cast<object>().Concat(account.Statements).Concat(account.Waybills)).Select(i => i.UnitName).ToList();
			return Directories.MeasureUnits.Where(u => used.Any(n => Same(n, u.Name) || Same(n, u.NationalSymbol)));
		}

		#endregion

		#region Accounts and firm

		private RegisterAccountContract Register(RegisterAccountRequestContract r)
		{
			if (string.IsNullOrWhiteSpace(r.UserName) || string.IsNullOrWhiteSpace(r.Phone) || r.Email == null || !r.Email.Contains("@"))
				throw new Fault(ServerErrorCodes.InvalidObject, "Не заполнены имя, телефон или адрес почты");
			if (r.Password == null || r.Password.Length != 32)
				throw new Fault(ServerErrorCodes.InvalidObject, "Пароль передан не в виде MD5");
			if (r.TaxetionSystem == null || r.TaxetionSystem.Count == 0 || !r.TaxetionSystem.All(t => t > 0 && Enum.IsDefined(typeof(TaxetionSystem), t)))
				throw new Fault(ServerErrorCodes.InvalidObject, "Неверная система налогообложения");
			if (accounts.Any(a => Same(a.UserName, r.UserName) || Same(a.Email, r.Email) || Same(a.UserName, r.Email) || Same(a.Email, r.UserName)))
				throw new Fault(ServerErrorCodes.AccessDenied, "Пользователь " + r.UserName + " уже зарегистрирован");
			var account = new Account
			{
				FirmId = NextId(), UserName = r.UserName.Trim(), Email = r.Email.Trim(), Phone = r.Phone, PasswordMd5 = r.Password,
				LegalType = r.LegalType, ProfessionalEdition = r.ProfessionalEdition, TaxetionSystem = r.TaxetionSystem.ToList(), PushToken = r.PushToken
			};
			account.Stocks.Add(new StockInfo { Id = NextId(), Name = "Основной склад", FirmId = account.FirmId, StockTypeCode = StockType.Wholesale, IsMain = true });
			accounts.Add(account);
			var tokens = IssueTokens(account);
			return new RegisterAccountContract { AccessToken = tokens.AccessToken, RefreshToken = tokens.RefreshToken, FirmId = account.FirmId, ExpiresIn = AccessTokenLifetime };
		}

		private static void OwnFirm(Account account, int firmId)
		{
			if (firmId != account.FirmId)
				throw new Fault(ServerErrorCodes.AccessDenied, "Нет доступа к организации " + firmId);
		}

		/// <summary>Saved requisites, or, before the first save, those given at registration.</summary>
		private static FirmRequisitesInfo Requisites(Account account, int firmId)
		{
			OwnFirm(account, firmId);
			return account.Requisites ?? new FirmRequisitesInfo { FirmId = account.FirmId, Phone = account.Phone };
		}

		private SaveFirmRequisitesContract SaveRequisites(SaveFirmRequisitesRequestContract r, Account account)
		{
			OwnFirm(account, r.FirmId);
			if (string.IsNullOrWhiteSpace(r.Phone))
				throw new Fault(ServerErrorCodes.InvalidObject, "Не указан телефон");
			account.Requisites = new FirmRequisitesInfo { FirmId = r.FirmId, Phone = r.Phone };
			return new SaveFirmRequisitesContract { FirmRequisitesInfo = account.Requisites };
		}

		private void Mail(List<string> addresses, string subject, string body)
		{
			if (addresses == null || addresses.Count == 0 || addresses.Any(m => m == null || !m.Contains("@")))
				throw new Fault(ServerErrorCodes.InvalidObject, "Неверные адреса получателей");
			outbox.Add(new SentMail { To = addresses.ToList(), Subject = subject, Body = body });
		}

		#endregion

		#region Contractors

		private static ContractorInfo ContractorOf(Account account, long id)
		{
			return account.Contractors.FirstOrDefault(c => c.Id == id) ?? throw new Fault(ServerErrorCodes.ContractorNotFound, "Контрагент не найден");
		}

		private ContractorInfo SaveContractor(Account account, ContractorInfo contractor)
		{
			if (contractor == null || string.IsNullOrWhiteSpace(contractor.Name))
				throw new Fault(ServerErrorCodes.InvalidObject, "Не указано наименование контрагента");
			if (account.Contractors.Any(c => c.Id != contractor.Id && Same(c.Name, contractor.Name)))
				throw new Fault(ServerErrorCodes.ContractorDuplicate, "Контрагент " + contractor.Name + " уже есть");
			if (contractor.Id == 0)
			{
				contractor.Id = NextId();
				account.Contractors.Add(contractor);
			}
			else
				account.Contractors[account.Contractors.IndexOf(ContractorOf(account, contractor.Id))] = contractor;
			foreach (dynamic doc in account.Bills.Cast<object>().Concat(account.Statements).Concat(account.Waybills).Where(d => ((dynamic)d).ContractorId == contractor.Id))
				doc.ContractorName = contractor.Name;
			return contractor;
		}

		private DeleteContractorContract DeleteContractor(DeleteContractorRequestContract r, Account account)
		{
			var contractor = ContractorOf(account, r.Id);
			if (account.Bills.Any(b => b.ContractorId == r.Id) || account.Statements.Any(s => s.ContractorId == r.Id) || account.Waybills.Any(w => w.ContractorId == r.Id))
				throw new Fault(ServerErrorCodes.ContractorCanNotBeDeleted, "У контрагента есть документы");
			account.Contractors.Remove(contractor);
			return new DeleteContractorContract();
		}

		/// <summary>Default: by name; ByBills/ByActs/ByWayBill: most documents of that kind first.</summary>
		private static IEnumerable<ContractorInfo> SortContractors(Account account, List<ContractorInfo> contractors, int sorting)
		{
			Func<ContractorInfo, int> documents;
			switch ((ContractorSortingType)sorting)
			{
				case ContractorSortingType.ByBills: documents = c => account.Bills.Count(b => b.ContractorId == c.Id); break;
				case ContractorSortingType.ByActs: documents = c => account.Statements.Count(s => s.ContractorId == c.Id); break;
				case ContractorSortingType.ByWayBill: documents = c => account.Waybills.Count(w => w.ContractorId == c.Id); break;
				default: return FilterHelper.SortContractorsByName(contractors);
			}
			return contractors.OrderByDescending(documents).ThenBy(c => c.Name);
		}

		/// <summary>
		/// Sums of the contractor's documents dated within the period: bills awaiting payment, bills
		/// paid (as the app's demo branch counts them), acts (services provided) and waybills (goods provided).
		/// </summary>
		private GetContractorSalesContract ContractorSales(GetContractorSalesRequestContract r, Account account)
		{
			ContractorOf(account, r.Id);
			DateTime begin = Date(r.BeginDate, false), end = Date(r.EndDate, true);
			Func<DateTime, bool> within = d => (begin == DateTime.MinValue || d >= begin) && (end == DateTime.MinValue || d <= end);
			var bills = account.Bills.Where(b => b.ContractorId == r.Id && within(b.BillDate)).ToList();
			return new GetContractorSalesContract
			{
				ContractorSales = new ContractorSales
				{
					InvoiceSum = bills.Where(b => b.PaymentStatus == BillPaymentStatus.NotPaid).Sum(b => b.SumWithNDS),
					PaidBillSum = bills.Where(b => b.PaymentStatus == BillPaymentStatus.Paid).Sum(b => b.SumWithNDS),
					ProvidedServicesSum = account.Statements.Where(s => s.ContractorId == r.Id && within(s.StatementDate)).Sum(s => s.SumWithNDS),
					ProvidedGoodsSum = account.Waybills.Where(w => w.ContractorId == r.Id && within(w.WaybillDate)).Sum(w => w.SumWithNDS)
				}
			};
		}

		#endregion

		#region Documents

		/// <summary>
		/// Stores a bill, act or waybill: a new one (Id 0) gets an id and, if unnamed, the next
		/// number; the contractor's name is taken from the contractor; the items get ids and their
		/// parent document.
		/// </summary>
		private int SaveDocument<T>(Account account, List<T> store, T document, DocType type) where T : class
		{
			if (document == null)
				throw new Fault(ServerErrorCodes.InvalidObject, "Документ не передан");
			dynamic doc = document;
			if (doc.ContractorId != 0)
				doc.ContractorName = ContractorOf(account, (long)doc.ContractorId).Name;
			if (string.IsNullOrWhiteSpace((string)doc.Name))
				doc.Name = NewNumber(account, type);
			int id = doc.Id;
			if (id == 0)
			{
				doc.Id = id = NextId();
				store.Add(document);
			}
			else
				store[store.IndexOf((T)DocumentOf(account, type, id))] = document;
			foreach (var item in (List<DocItem>)doc.DocItems ?? new List<DocItem>())
			{
				if (item.Id == 0)
					item.Id = NextId();
				item.ParentDocumentId = id;
				item.ParentDocumentType = type;
			}
			return id;
		}

		private static object DocumentOf(Account account, DocType type, int id)
		{
			switch (type)
			{
				case DocType.Bill:
					return account.Bills.FirstOrDefault(b => b.Id == id) ?? throw new Fault(ServerErrorCodes.BillNotFound, "Счёт не найден");
				case DocType.Statement:
					return account.Statements.FirstOrDefault(s => s.Id == id) ?? throw new Fault(ServerErrorCodes.InvalidObject, "Акт не найден");
				case DocType.WayBill:
					return account.Waybills.FirstOrDefault(w => w.Id == id) ?? throw new Fault(ServerErrorCodes.InvalidObject, "Накладная не найдена");
				default:
					throw new Fault(ServerErrorCodes.InvalidObject, "Неизвестный вид документа " + (int)type);
			}
		}

		/// <summary>One more than the largest number among the firm's documents of that kind.</summary>
		private static string NewNumber(Account account, DocType type)
		{
			IEnumerable<string> numbers;
			switch (type)
			{
				case DocType.Bill: numbers = account.Bills.Select(b => b.Name); break;
				case DocType.Statement: numbers = account.Statements.Select(s => s.Name); break;
				case DocType.WayBill: numbers = account.Waybills.Select(w => w.Name); break;
				case DocType.Invoice: numbers = account.Statements.Select(s => s.NumberInvoice).Concat(account.Waybills.Select(w => w.NumberInvoice)); break;
				default: throw new Fault(ServerErrorCodes.InvalidObject, "Неизвестный вид документа " + (int)type);
			}
			int number;
			return (numbers.Select(n => int.TryParse(n, out number) ? number : 0).DefaultIfEmpty(0).Max() + 1).ToString(CultureInfo.InvariantCulture);
		}

		private static IEnumerable<DocItem> Items(IEnumerable<object> documents)
		{
			return documents.SelectMany(d => (List<DocItem>)((dynamic)d).DocItems ?? new List<DocItem>()).Where(i => !string.IsNullOrWhiteSpace(i.Name));
		}

		private static GetLastDocumentsInfoContract LastDocuments(Account a)
		{
			return new GetLastDocumentsInfoContract
			{
				BillCount = a.Bills.Count,
				StatementCount = a.Statements.Count,
				WaybillCount = a.Waybills.Count,
				LastBills = a.Bills.OrderByDescending(b => b.BillDate).ThenByDescending(b => b.Id).Take(LastDocumentsCount).Select(b => new BillShortInfo
				{
					Id = b.Id, Name = b.Name, ContractorName = b.ContractorName, ContractorId = (int)b.ContractorId, BillDate = b.BillDate,
					PaymentStatus = b.PaymentStatus, Sum = b.Sum, SumNds = b.SumNDS, SumWithNds = b.SumWithNDS, DeadTimeForBill = b.DeadTimeForBill
				}).ToList(),
				LastStatements = a.Statements.OrderByDescending(s => s.StatementDate).ThenByDescending(s => s.Id).Take(LastDocumentsCount).Select(s => new StatementShortInfo
				{
					Id = s.Id, Name = s.Name, ContractorName = s.ContractorName, ContractorId = (int)s.ContractorId, StatementDate = s.StatementDate,
					Status = s.StatementStatus, Sum = s.Sum, SumNds = s.SumNDS, SumWithNds = s.SumWithNDS
				}).ToList(),
				LastWaybills = a.Waybills.OrderByDescending(w => w.WaybillDate).ThenByDescending(w => w.Id).Take(LastDocumentsCount).Select(w => new WaybillShortInfo
				{
					Id = w.Id, Name = w.Name, ContractorName = w.ContractorName, ContractorId = (int)w.ContractorId, WaybillDate = w.WaybillDate,
					Status = w.WaybillStatus, Sum = w.Sum, SumNds = w.SumNDS, SumWithNds = w.SumWithNDS
				}).ToList()
			};
		}

		/// <summary>
		/// "yyyy-MM-dd" (or any invariant date) → that day; an end date covers its whole day.
		/// Null or empty → MinValue, which FilterHelper reads as "no bound".
		/// </summary>
		private static DateTime Date(string text, bool endOfDay)
		{
			if (string.IsNullOrEmpty(text))
				return DateTime.MinValue;
			DateTime date;
			if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
				throw new Fault(ServerErrorCodes.InvalidObject, "Неверная дата " + text);
			return endOfDay ? date.Date.AddDays(1).AddTicks(-1) : date;
		}

		#endregion

		#region Settlement accounts

		private SettlementAccountInfo SettlementAccountOf(Account account, int id, string number)
		{
			var found = account.SettlementAccounts.FirstOrDefault(s => s.Id == id && (number == null || s.SettlementNumber == number));
			return found ?? throw new Fault(ServerErrorCodes.InvalidObject, "Расчётный счёт не найден");
		}

		private int SaveSettlementAccount(Account account, SaveSettlementAccountRequestContract r)
		{
			OwnFirm(account, r.FirmId);
			if (r.SettlementNumber == null || r.SettlementNumber.Length != 20 || !r.SettlementNumber.All(char.IsDigit))
				throw new Fault(ServerErrorCodes.InvalidObject, "Номер расчётного счёта должен состоять из 20 цифр");
			if (r.BankId <= 0)
				throw new Fault(ServerErrorCodes.InvalidObject, "Не указан банк");
			if (account.SettlementAccounts.Any(s => s.Id != r.Id && s.SettlementNumber == r.SettlementNumber))
				throw new Fault(ServerErrorCodes.InvalidObject, "Расчётный счёт " + r.SettlementNumber + " уже есть");
			var saved = r.Id == 0 ? new SettlementAccountInfo { Id = NextId(), FirmId = account.FirmId } : SettlementAccountOf(account, r.Id, null);
			if (r.Id == 0)
				account.SettlementAccounts.Add(saved);
			saved.SettlementNumber = r.SettlementNumber;
			saved.BankId = r.BankId;
			// Only one account of the firm is primary; the first one always is.
			if (r.IsPrimary || account.SettlementAccounts.Count == 1)
				account.SettlementAccounts.ForEach(s => s.IsPrimary = s == saved);
			return saved.Id;
		}

		/// <summary>A requested statement is ready BankStatementSeconds after the request.</summary>
		private static BankStatementRequestStatus StatementStatusOf(Account account, int settlementAccountId)
		{
			DateTime requested;
			if (!account.StatementRequests.TryGetValue(settlementAccountId, out requested))
				return BankStatementRequestStatus.NoBankRequest;
			return DateTime.Now >= requested.AddSeconds(BankStatementSeconds) ? BankStatementRequestStatus.BankRequestComplete : BankStatementRequestStatus.BankRequestPending;
		}

		#endregion

		private static bool Starts(string name, string filter)
		{
			return string.IsNullOrWhiteSpace(filter) || (name != null && name.StartsWith(filter.Trim(), StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>An account (one user, one firm) and everything the service keeps for it.</summary>
	internal class Account
	{
		public int FirmId;
		public string UserName, Email, Phone, PasswordMd5, PushToken;
		public int LegalType;
		public bool ProfessionalEdition;
		public List<int> TaxetionSystem;
		/// <summary>The paid chat option; unpaid unless a test sets it.</summary>
		public bool ChatEnabled;
		public FirmRequisitesInfo Requisites;
		public readonly List<ContractorInfo> Contractors = new List<ContractorInfo>();
		public readonly List<BillInfo> Bills = new List<BillInfo>();
		public readonly List<StatementInfo> Statements = new List<StatementInfo>();
		public readonly List<WaybillInfo> Waybills = new List<WaybillInfo>();
		public readonly List<StockInfo> Stocks = new List<StockInfo>();
		public readonly List<SettlementAccountInfo> SettlementAccounts = new List<SettlementAccountInfo>();
		/// <summary>Settlement account id → when its bank statement was requested.</summary>
		public readonly Dictionary<int, DateTime> StatementRequests = new Dictionary<int, DateTime>();
		public readonly List<BankOperation> Operations = new List<BankOperation>();
	}

	internal class BankOperation
	{
		public int SettlementAccountId;
		public OperationInfo Info;
	}
}

/*
 * Returns the settlement accounts with balances, served from the cache and, outside demo mode,
 * refreshed from the server by hash. In demo mode it returns the cached list with each item set to
 * NoBankRequest, as one page. Otherwise it first fills the items, and a page count from the stored
 * hash, out of the cache. Then, unless ModelCached holds, it asks the server when forceUpdate is
 * set or the hash entry is out of date. New data replaces the cached list and the hash, all under
 * key 0,0,0.
 */
using System;
using EventsAndModels;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.DataContracts;
using System.Threading.Tasks;
using System.Collections.Generic;
using GALRARIX.LocalStorage;

namespace GALRARIX.BusinessLogics
{
	public class GetSettlementAccountsWithBalanceController : ControllerBase, IJobController
	{
		public GetSettlementAccountsWithBalanceController()
		{
		}
		
		protected override async Task DoWorkAsync(object[] oModel)
		{
			var model=GetModel<ModelGetSettlementAccountsWithBalance>(oModel);
			EnforceAuthenticated();
			// The reset means that a path which finds nothing replies with null items and
			// DataChanged false.
			model.Items=null;
			model.responseHeader.DataChanged=false;
			if(DemoMode()){
				using (var dataCache = new GenericCache ()) {
					var cachedItems = dataCache.GetList<SettlementAccountInfoWithBalance> (
						GenericEntityType.SettlementAccountWithBalance,
						0
					);
					if (cachedItems != null && cachedItems.Count > 0) {
						foreach (var item in cachedItems) {
							// The status change applies only to the returned objects and is not
							// saved back to the cache here.
							item.BankStatementRequestStatus=BankStatementRequestStatus.NoBankRequest;
						}
					}
					model.Items = cachedItems;
					model.TotalPages = 1;
				}
			}
			else{
				List<SettlementAccountInfoWithBalance> cachedItems;
				using (var dataCache = new GenericCache ()) {
					cachedItems = dataCache.GetList<SettlementAccountInfoWithBalance> (
						GenericEntityType.SettlementAccountWithBalance,
						0
					);
					model.Items = cachedItems;
					using (var hashesCache = new HashesCache ())
					{
						var hashInfo = hashesCache.Get(GenericEntityType.SettlementAccountWithBalance, 0, 0, 0);
						if (hashInfo != null)
						{
							// With no hash entry, TotalPages keeps its incoming value.
							model.TotalPages = PagesHelper.GetTotalPages(hashInfo.TotalItems, GALRARIX.CommonClasses.Persistents.ItemsOnPage);
						}
					}
				}
				// When ModelCached is true, the reply carries the cached items and the page count
				// set just above.
				if (!ModelCached (model.requestHeader)) {
					HashInfo hashInfo;
					bool inTime;
					using (var hashesCache = new HashesCache ()) {
						hashInfo = hashesCache.Get (
							GenericEntityType.SettlementAccountWithBalance,
							0,
							0,
							0
						);
						inTime = hashesCache.IsUpToDate (GenericEntityType.SettlementAccountWithBalance, 0, 0, 0);
					}
					GetSettlementAccountsWithBalanceContract response = null;
					if (model.requestHeader.forceUpdate || !inTime) {
						//Получаем данные от сервера
						var request = new GetSettlementAccountsWithBalanceRequestContract ();
						// The stored hash is sent only when both a cached list and a hash entry
						// exist. A cached list without a hash entry gives a request with no hash.
						if (cachedItems != null && hashInfo != null) {
							request.Hash = hashInfo.Hash;
						}
						var dal = new GetSettlementAccountsWithBalanceDAL ();
						response = await dal.GetData (request);
						model.responseHeader.DataChanged = true;
						model.Items = response.Items;
						model.TotalPages = PagesHelper.GetTotalPages (
							response.TotalCount,
							GALRARIX.CommonClasses.Persistents.ItemsOnPage
						);
					} else {
						// When the data is current and no forced update is asked for, the reply
						// deliberately carries no items and zero pages, overriding the cached
						// values loaded above.
						model.responseHeader.DataChanged = false;
						model.Items = null;
						model.TotalPages = 0;
					}
					if (model.responseHeader.DataChanged && response != null) {
						//Сохраняем в кэш расчетных счетов.
						var entries = new List<DataWithId<SettlementAccountInfoWithBalance>>();
						foreach (var item in response.Items)
						{
							entries.Add(new DataWithId<SettlementAccountInfoWithBalance>()
								{
									Id=item.Id,
									Data=item
								});
						}
						using (var dataCache = new GenericCache ()) {
							// The old entries for this type are deleted before the add, so
							// accounts missing from the new response do not stay in the cache.
							dataCache.DeleteForType(GenericEntityType.SettlementAccountWithBalance);					
							dataCache.AddList<SettlementAccountInfoWithBalance> (
								GenericEntityType.SettlementAccountWithBalance,
								entries
							);
						}
						//Сохраняем хэш расчетных счетов в кэше хэшей.
						using (var hashesCache = new HashesCache ()) {
							// The hash and total are saved under the same 0,0,0 key that Get and
							// IsUpToDate read, so the next call can compare against them.
							hashesCache.Add (
								GenericEntityType.SettlementAccountWithBalance, 
								new HashInfo()
									{
										Hash=response.Hash,
									TotalItems=response.TotalCount
								},
								0, 
								0, 
								0
							);
						}
					}
				}
			}
			DebugDumpModelInfo(model);
			ReplyToUI<EvPutGetSettlementAccountsWithBalance>(model, (int)ErrorCodes.Success, true);
		}
	
		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutGetSettlementAccountsWithBalance>(item.Parameters[0], exception);
		}
	}
}

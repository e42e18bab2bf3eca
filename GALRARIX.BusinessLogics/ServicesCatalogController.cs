/*
 * Answers a UI request for a range of service goods catalogue pages and sends the model back as
 * EvPutServicesCatalog. Demo mode filters and pages the whole local list in memory. Otherwise the
 * cached page, or all local text matches, is loaded first. Then, unless the request header counts
 * as cached, the stored hash decides whether the server is asked. When an unfiltered first page
 * has changed, the stored list, its page index and its hash are replaced, and later calls read
 * them back.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using EventsAndModels;
using Miretra.Logger;
using GALRARIX.LocalStorage;
using GALRARIX.Cache;
using System.Linq;

namespace GALRARIX.BusinessLogics
{
	public class ServicesCatalogController : ControllerBase, IJobController
	{
		public ServicesCatalogController ()
		{
		}

		protected async override Task DoWorkAsync (params object[] oModel)
		{
			var model = GetModel<ModelServicesCatalog>(oModel);

			EnforceAuthenticated ();

			// Both are cleared first so that no items or change flag carried in by the incoming
			// model reach the reply; each branch below sets its own.
			model.Items = null;
			model.responseHeader.DataChanged = false; 
			// A request with a cached header may ask for only one page: with PageFrom 1 and PageTo
			// 3 it fails here, before any cache or server access.
			if (ModelCached (model.requestHeader) && model.PageTo != model.PageFrom) 
			{
				throw new ObjectNotFoundException ();
			}

			if (DemoMode ()) {
				using (var cache = new GenericCache()) {
					var goods = cache.GetList<ServiceGoodInfo> (GenericEntityType.SERVICE_GOOD, 0);
					goods = FilterHelper.FilterServiceGoodsByTextFilter (goods, model.TextFilter);
					model.Items = PagesHelper.GetPages<ServiceGoodInfo> (goods, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
					model.TotalPages = PagesHelper.GetTotalPages(goods.Count, Persistents.ItemsOnPage);
				}
			} else {
				List<ServiceGoodInfo> cacheItems = null; 
				if (BasicTypesHelper.IsNullOrEmpty (model.TextFilter)) {
					using (var cache = new GenericCache()) {
						// Only page PageTo is read, with the same neutral sort and status keys
						// that AddPage writes with below, so pages stored there are found here.
						cacheItems = cache.GetPage<ServiceGoodInfo>(GenericEntityType.SERVICE_GOOD, model.PageTo, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.DontCare), ConversionHelper.ToInt<ItemStatusNone>(ItemStatusNone.DontCare), 0);
						model.Items = cacheItems;
					}

					using (var cache = new HashesCache()) {
						var hash = cache.Get (GenericEntityType.SERVICE_GOOD, 0, 0, 0);
						if (hash != null) {
							model.TotalPages = PagesHelper.GetTotalPages (hash.TotalItems, Persistents.ItemsOnPage);
						}
					}
				} else {
					using (var cache = new GenericCache()) {
						var goods = cache.GetList<ServiceGoodInfo> (GenericEntityType.SERVICE_GOOD, 0);
						model.Items = FilterHelper.FilterServiceGoodsByTextFilter (goods, model.TextFilter);
					}
				}
				if (!ModelCached (model.requestHeader)) {
					HashInfo serviceGoodsCatalogHash;
					bool serviceGoodsCatalogIsUpToDate;
					using (var cache = new HashesCache()) {
						// Hash and freshness are read before any server call, so the checks below
						// see the state this request started with.
						serviceGoodsCatalogHash = cache.Get (GenericEntityType.SERVICE_GOOD, 0, 0, 0);
						serviceGoodsCatalogIsUpToDate = cache.IsUpToDate(GenericEntityType.SERVICE_GOOD, 0, 0, 0);
					}
					GetGoodsAndServiceCatalogContract data = null;

					// Only an unforced, unfiltered first page with an up-to-date hash skips the
					// server; page 2, any text filter or forceUpdate goes to it.
					if (model.requestHeader.forceUpdate || !serviceGoodsCatalogIsUpToDate || model.PageTo != 1 || !BasicTypesHelper.IsNullOrEmpty(model.TextFilter)) {
						var request = new GetGoodsAndServiceCatalogRequestContract {
							TextFilter = model.TextFilter,
							RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage),
							RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage),
							Type = ConversionHelper.ToInt<DocItemType>(DocItemType.Service)
						};		
						// The stored hash is sent only when an unfiltered page was found in the
						// cache, so the server can compare it with its own.
						if (cacheItems != null && serviceGoodsCatalogHash!=null && BasicTypesHelper.IsNullOrEmpty(model.TextFilter)) {
							request.Hash = serviceGoodsCatalogHash.Hash;
						}		
						var dal = new GALRARIX.DALs.GetGoodsAndServiceCatalogDAL();
						data = await dal.GetData(request);

						// forceUpdate marks data as changed on any page, but the cache writes
						// below still run only for an unfiltered first page.
						model.responseHeader.DataChanged = (model.PageTo==1 && !serviceGoodsCatalogIsUpToDate) || model.requestHeader.forceUpdate;
						model.Items = data.Items;
						model.TotalPages = PagesHelper.GetTotalPages(data.TotalCount, Persistents.ItemsOnPage);
					} else {
						model.responseHeader.DataChanged = false;
						model.Items = null;
						model.TotalPages = 0;
					}

					if (model.responseHeader.DataChanged && data != null) {
						List<DataWithId<ServiceGoodInfo>> dataWithId = new List<DataWithId<ServiceGoodInfo>>();

						// Ids are positions counted from 1 in server order, and the page slicing
						// below relies on that order.
						int id = 1;
						if (model.PageTo == 1) {
							foreach (ServiceGoodInfo info in data.Items) {
								dataWithId.Add (new DataWithId<ServiceGoodInfo> () {Id = id++, Data = info});
							}
						}
						using (var cache = new GenericCache()) {
							// The old list is cleared and refilled only for an unfiltered first
							// page, so a filtered result or a later page never replaces the full
							// catalogue.
							if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter)) {
								cache.DeleteForType (GenericEntityType.SERVICE_GOOD, 0);
								cache.AddList<ServiceGoodInfo> (GenericEntityType.SERVICE_GOOD, dataWithId);
								// This runs only when PageTo is 1, so with PageFrom 1 the loop
								// runs once: with, say, 20 items per page it skips 0 and stores
								// ids 1 to 20 as page 1.
								for (int i = model.PageFrom; i <= model.PageTo; ++i) {
									var pageData = dataWithId.Select(a => a.Id).Skip((i-1)*Persistents.ItemsOnPage).Take(Persistents.ItemsOnPage).ToList();
									if (pageData.Count>0) {
										using (var pageCache = new PageCache ()) {
											pageCache.AddPage (GenericEntityType.SERVICE_GOOD, i, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.DontCare), ConversionHelper.ToInt<ItemStatusNone>(ItemStatusNone.DontCare), pageData);
										}
									}
								}
							}
						}
						// The new hash and total are stored only with the list they belong to: for
						// the unfiltered first page.
						using (var cache = new HashesCache()) {
							if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
								cache.Add (GenericEntityType.SERVICE_GOOD, new HashInfo{Hash = data.Hash, TotalItems = data.TotalCount}, 0, 0, 0);
						}

					}
				}
			}

			DebugDumpModelInfo (model);
			ReplyToUI<EvPutServicesCatalog>(model);
		}

		protected override void ErrorHandler (Exception exception, JobQueueItem item)
		{
			// Failures reach the UI under the same event as a normal reply, with the job's first
			// parameter as the model.
			ReplyErrorToUi<EvPutServicesCatalog> (item.Parameters [0], exception);
		}
	}
}

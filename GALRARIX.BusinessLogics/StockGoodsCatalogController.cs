/*
 * Answers a UI request for a range of stock goods catalogue pages and sends the model back as
 * EvPutStockGoodsCatalog. Demo mode filters and pages the whole local list in memory. Otherwise
 * the cached page, or all local text matches, is loaded. Unless the request header counts as
 * cached, the stored hash then decides whether the server is asked. When an unfiltered first page
 * has changed, the stored list, page index and hash are replaced, keyed by the goods' own ids.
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
	public class StockGoodsCatalogController : ControllerBase, IJobController
	{
		public StockGoodsCatalogController ()
		{
		}

		protected async override Task DoWorkAsync (params object[] oModel)
		{
			var model = GetModel<ModelStockGoodsCatalog>(oModel);

			EnforceAuthenticated ();

			model.Items = null;
			model.responseHeader.DataChanged = false; 
			// Requests with a cached header must name a single page; PageFrom 2 with PageTo 4
			// throws here.
			if (ModelCached (model.requestHeader) && model.PageTo != model.PageFrom) 
			{
				throw new ObjectNotFoundException ();
			}

			if (DemoMode ()) {
				using (var cache = new GenericCache()) {
					var goods = cache.GetList<StockGoodInfo> (GenericEntityType.STOCK_GOOD, 0);
					goods = FilterHelper.FilterStockGoodsByTextFilter (goods, model.TextFilter);
					model.Items = PagesHelper.GetPages<StockGoodInfo> (goods, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
					// TotalPages follows the filtered count, not a stored total.
					model.TotalPages = PagesHelper.GetTotalPages (goods.Count, Persistents.ItemsOnPage);
				}
			} else {
				List<StockGoodInfo> cacheItems = null; 
				if (BasicTypesHelper.IsNullOrEmpty (model.TextFilter)) {
					using (var cache = new GenericCache()) {
						// The neutral sort and status keys match the ones AddPage writes with
						// below.
						cacheItems = cache.GetPage<StockGoodInfo> (GenericEntityType.STOCK_GOOD, 
							model.PageTo, 
							ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.DontCare), 
							ConversionHelper.ToInt<ItemStatusNone> (ItemStatusNone.DontCare), 0);
						model.Items = cacheItems;
					}

					using (var cache = new HashesCache()) {
						var hash = cache.Get (GenericEntityType.STOCK_GOOD, 0, 0, 0);
						if (hash != null) {
							// Without a stored hash, TotalPages keeps whatever value the model
							// came in with.
							model.TotalPages = PagesHelper.GetTotalPages (hash.TotalItems, Persistents.ItemsOnPage);
						}
					}
				} else {
					using (var cache = new GenericCache()) {
						var goods = cache.GetList<StockGoodInfo> (GenericEntityType.STOCK_GOOD, 0);
						model.Items = FilterHelper.FilterStockGoodsByTextFilter (goods, model.TextFilter);
					}
				}
				if (!ModelCached (model.requestHeader)) {
					HashInfo hash;
					bool isUpToDate;
					using (var cache = new HashesCache()) {
						hash = cache.Get (GenericEntityType.STOCK_GOOD, 0, 0, 0);
						isUpToDate = cache.IsUpToDate(GenericEntityType.STOCK_GOOD, 0, 0, 0);
					}
					GetStockGoodsCatalogContract data = null;

					// The server is skipped only for an unforced, unfiltered first page whose hash
					// is up to date.
					if (model.requestHeader.forceUpdate || !isUpToDate || model.PageTo != 1 || !BasicTypesHelper.IsNullOrEmpty(model.TextFilter)) {
						var request = new GetStockGoodsCatalogRequestContract {
							TextFilter = model.TextFilter,
							RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage),
							RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage)
						};		
						// cacheItems is null whenever a text filter is set, so a hash is sent only
						// for a cached unfiltered page.
						if (cacheItems != null && hash!=null && BasicTypesHelper.IsNullOrEmpty(model.TextFilter)) {
							request.Hash = hash.Hash;
						}		
						var dal = new GALRARIX.DALs.GetStockGoodsCatalogDAL();
						data = await dal.GetData(request);

						// On a forced later page DataChanged is true, while dataWithId stays empty
						// and the cache blocks below write nothing.
						model.responseHeader.DataChanged = (model.PageTo==1 && !isUpToDate) || model.requestHeader.forceUpdate;
						model.Items = data.Items;
						model.TotalPages = PagesHelper.GetTotalPages(data.TotalCount, Persistents.ItemsOnPage);
					} else {
						model.responseHeader.DataChanged = false;
						// No server call was made, so the reply has no items and zero pages.
						model.Items = null;
						model.TotalPages = 0;
					}

					if (model.responseHeader.DataChanged && data != null) {
						List<DataWithId<StockGoodInfo>> dataWithId = new List<DataWithId<StockGoodInfo>>();
						if (model.PageTo == 1) {
							foreach (StockGoodInfo info in data.Items) {
								// Ids are the goods' own Id values, so the cache key of an item
								// does not depend on its position in the reply.
								dataWithId.Add (new DataWithId<StockGoodInfo> () {Id = info.Id, Data = info});
							}
						}
						using (var cache = new GenericCache()) {
							// The previous list is cleared and written back only for an unfiltered
							// first page.
							if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter)) {
								cache.DeleteForType (GenericEntityType.STOCK_GOOD, 0);
								cache.AddList<StockGoodInfo> (GenericEntityType.STOCK_GOOD, dataWithId);
								for (int i = model.PageFrom; i <= model.PageTo; ++i) {
									// Pages are cut by position in server order, not by id: with,
									// say, 20 per page, page 1 takes the first 20 ids whatever
									// their values.
									var pageData = dataWithId.Select(a => a.Id).Skip((i-1)*Persistents.ItemsOnPage).Take(Persistents.ItemsOnPage).ToList();
									if (pageData.Count>0) {
										using (var pageCache = new PageCache()) {
											pageCache.AddPage (GenericEntityType.STOCK_GOOD, i, ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.DontCare), ConversionHelper.ToInt<ItemStatusNone>(ItemStatusNone.DontCare), pageData);
										}
									}
								}
							}
						}
						// The hash and TotalCount are recorded so later calls can compare the hash
						// and report the total; a filtered answer or a later page would replace the
						// unfiltered list's ones.
						using (var cache = new HashesCache()) {
							if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
								cache.Add (GenericEntityType.STOCK_GOOD, new HashInfo{Hash = data.Hash, TotalItems = data.TotalCount}, 0, 0, 0);
						}

					}
				}
			}

			DebugDumpModelInfo (model);
			ReplyToUI<EvPutStockGoodsCatalog>(model);
		}

		protected override void ErrorHandler (Exception exception, JobQueueItem item)
		{
			// The job's first parameter is sent back as the model of the error reply.
			ReplyErrorToUi<EvPutStockGoodsCatalog> (item.Parameters [0], exception);
		}
	}
}

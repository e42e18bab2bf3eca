/*
 * Serves a range of goods catalog pages to the UI, combining local caches with a server fetch. In
 * demo mode the whole catalog is read from the generic cache, filtered by text and paged locally.
 * Otherwise an unfiltered request first tries a cached page and the stored total, while a filtered
 * one filters the cached list. Then, unless the model is marked as cached, the stored hash decides
 * whether the server is asked. An unfiltered first-page response replaces the cached catalog, its
 * page index and its hash, which are what the cache lookups earlier in this method read back.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EventsAndModels;
using GALRARIX.DataContracts;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.LocalStorage;

namespace GALRARIX.BusinessLogics
{
	public class GoodsCatalogController : ControllerBase, IJobController
	{
		protected override async Task DoWorkAsync(object[] oModel)
		{
			var m = GetModel<ModelGoodsCatalog>(oModel);

			EnforceAuthenticated();

			m.Items = null;
			m.responseHeader.DataChanged = false;

			// A cached model may ask for only one page; a range where PageTo differs from PageFrom
			// is rejected and answered through ErrorHandler.
			if (ModelCached(m.requestHeader) && m.PageTo != m.PageFrom)
                throw new ObjectNotFoundException();

		    if (DemoMode())
		    {
		        using (var cache = new GenericCache())
		        {
		            var items = cache.GetList<ServiceGoodInfo>(GenericEntityType.ServiceGoodInfo);
		            items = FilterHelper.FilterServiceGoodsByTextFilter(items, m.TextFilter);
		            m.Items = PagesHelper.GetPages(items, m.PageFrom, m.PageTo, Persistents.ItemsOnPage);
		            m.TotalPages = PagesHelper.GetTotalPages(items.Count, Persistents.ItemsOnPage);
		        }
		        DebugDumpModelInfo(m);
		        ReplyToUI<EvPutGoodsCatalog>(m);
		        return;
		    }

			// если запрашиваемая страниц из кэша, и фильтра нет, то возвращаем кэшированное (если есть), чтоб не ходить каждый раз в БД
			var cachedPage = false;

			if (BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
			{
				using (var cache = new GenericCache())
				{
                    // Only page PageTo is looked up, with the same neutral sort and status keys
                    // that the cache-writing block below uses. cachedPage records whether that
                    // page was found.
                    m.Items = cache.GetPage<ServiceGoodInfo>(GenericEntityType.ServiceGoodInfo, m.PageTo, ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(ItemStatusNone.DontCare));
					cachedPage = m.Items != null;
				}

				// получаем общее кол-во строк из кэша, чтоб проставить в m.TotalPages
                using (var hashcache = new HashesCache())
				{
					// The zero keys match the ones used when the hash is stored after an
					// unfiltered first-page load.
					var hash = hashcache.Get(GenericEntityType.ServiceGoodInfo, 0, 0,0);
					if (hash != null)
						m.TotalPages = PagesHelper.GetTotalPages(hash.TotalItems, Persistents.ItemsOnPage);
				}
			}
			else
			{
				using (var cache = new GenericCache())
				{
					var items = cache.GetList<ServiceGoodInfo>(GenericEntityType.ServiceGoodInfo);
					m.Items = FilterHelper.FilterServiceGoodsByTextFilter(items, m.TextFilter);
				}
			}

			if (!ModelCached(m.requestHeader))
			{
				HashInfo hashInfo;
				bool hashIsUpToDate;

				using (var hashcache = new HashesCache())
				{
					hashInfo = hashcache.Get(GenericEntityType.ServiceGoodInfo, 0, 0, 0);
					hashIsUpToDate = hashcache.IsUpToDate(GenericEntityType.ServiceGoodInfo, 0, 0, 0);
				}

				GetGoodsAndServiceCatalogContract response = null;

                // The server is asked when the update is forced, the stored hash is stale, a page
                // past the first is wanted, or a filter is set. An unfiltered first-page request
                // with a current hash skips the fetch, and the else branch replies with no items
                // and zero pages.
                if (m.requestHeader.forceUpdate || !hashIsUpToDate || m.PageTo != 1 || !BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
                {
                    var request = new GetGoodsAndServiceCatalogRequestContract
                    {
                        TextFilter = m.TextFilter,
                        RecOnPage = PagesHelper.GetRecOnPage(m.PageFrom, m.PageTo, Persistents.ItemsOnPage),
                        RecOffset = PagesHelper.GetRecOffset(m.PageFrom, Persistents.ItemsOnPage),
                        Type = ConversionHelper.ToInt(DocItemType.Good)
                    };

                    // The stored hash is sent only for an unfiltered load whose page was found in
                    // the cache, so the hash goes only with the unfiltered list it was stored for.
                    if (cachedPage && hashInfo != null && BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
                        request.Hash = hashInfo.Hash;

                    var dal = new GetGoodsAndServiceCatalogDAL();
                    response = await dal.GetData(request);
                    
                    // DataChanged is true only for a forced update or for a first page with a
                    // stale hash. It gates the cache write below, so other fetched pages are
                    // returned but not cached.
                    m.responseHeader.DataChanged = (m.PageTo == 1 && !hashIsUpToDate) || m.requestHeader.forceUpdate;
                    m.Items = response.Items;
                    m.TotalPages = PagesHelper.GetTotalPages(response.TotalCount, Persistents.ItemsOnPage);
				}
				else
				{
					m.responseHeader.DataChanged = false;
					m.Items = null;
					m.TotalPages = 0;
				}
				// записываем в кэш
				if (m.responseHeader.DataChanged && response != null)
				{
					var itemsWithId = new System.Collections.Generic.List<DataWithId<ServiceGoodInfo>>();
					var id = 1;
					// Ids are numbered from 1 in response order, and only when PageTo is 1; for
					// any other page the list stays empty.
					if (m.PageTo == 1)
					foreach (ServiceGoodInfo item in response.Items)
					{
						itemsWithId.Add(new DataWithId<ServiceGoodInfo>{ Id = id++, Data = item});
					}

					using (var cache = new GenericCache())
					{
						// The whole catalog cache is cleared and re-added only for an unfiltered
						// first page; a filtered load or a later page leaves it as it is.
                        if (m.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
						{ 
							cache.DeleteForType(GenericEntityType.ServiceGoodInfo);
							cache.AddList(GenericEntityType.ServiceGoodInfo, itemsWithId);

							for (var pageNumber = m.PageFrom; pageNumber <= m.PageTo; pageNumber++)
							{
								// Page n takes the ids starting at (n - 1) * ItemsOnPage + 1. With
								// ItemsOnPage 20, page 1 holds ids 1 to 20, and an empty slice
								// stores no page entry.
								var ids = itemsWithId.Select(a => a.Id).Skip((pageNumber - 1) * Persistents.ItemsOnPage).Take(Persistents.ItemsOnPage).ToList();
								if (ids.Count != 0)
								{
									using (var pageCache = new PageCache())
									{
										pageCache.AddPage(GenericEntityType.ServiceGoodInfo, pageNumber, ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(ItemStatusNone.DontCare), ids);
									}
								}
							}
						}
					}

					using (var hashcache = new HashesCache())
					{
						// The hash and total are stored only with the list they belong to: for the
						// unfiltered first page.
						if (m.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
							hashcache.Add(GenericEntityType.ServiceGoodInfo, new HashInfo{ Hash = response.Hash, TotalItems = response.TotalCount }, 0,0,0);
					}
				}
			}

			DebugDumpModelInfo(m);
			ReplyToUI<EvPutGoodsCatalog>(m);
		}

		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutGoodsCatalog>(item.Parameters[0], exception);
		}
	}
}

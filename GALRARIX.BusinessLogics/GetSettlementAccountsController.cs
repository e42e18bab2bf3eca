/*
 * Serves a firm's settlement accounts to the UI page by page, from demo data, the local cache or a
 * server call, and keeps the cached first page and its hash in step. DoWorkAsync takes the model
 * from the job parameters, fills Items, TotalPages and DataChanged, and replies with an
 * EvPutGetSettlementAccounts event; ErrorHandler sends the failure for the same model instead.
 * GenericCache holds the account records, PageCache the ids of each page, and HashesCache the last
 * hash with the total count. Only requests ending at page 1 write back to these caches, and
 * UpdateSettlementAccounts refreshes that same first page outside any UI request when the stored
 * hash is no longer up to date.
 */
namespace GALRARIX.BusinessLogics {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DALs;
    using DataContracts;
    using EventsAndModels;
    using LocalStorage;
    using CommonClasses;
    using Cache;
    using ServiceFacade;
    using LoggingFacade = Miretra.Logger.LogManager;


    public class GetSettlementAccountsController : ControllerBase, IJobController {
        public GetSettlementAccountsController() {}

        protected override async Task DoWorkAsync(object[] oModel)
        {
            // Запрос модели
            ModelGetSettlementAccounts model = GetModel<ModelGetSettlementAccounts>(oModel);

            EnforceAuthenticated();

            // Почистить выходной регион модели
            model.Items = null;
            model.responseHeader.DataChanged = false;

            // Запрашиваемая модель кеширована?
            if (ModelCached(model.requestHeader) && model.PageTo != model.PageFrom)
                throw new ObjectNotFoundException();

			if (DemoMode()) {
				// Demo data is paged in memory from the full cached list, with no hash check and
				// no server call.
				using (var cache = new GenericCache()) {
				    var allItems = cache.GetList<SettlementAccountInfo>(GenericEntityType.TradeSettlementAccount);
				    model.Items = PagesHelper.GetPages(allItems, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
                    model.TotalPages = PagesHelper.GetTotalPages(allItems.Count, Persistents.ItemsOnPage);
                }
            }
            else {
    		    List<SettlementAccountInfo> cachedPage;

                using (var cache = new GenericCache()) {
                    // The page is read from cache first, so a cached model is answered without a
                    // network call; if no hash entry exists, TotalPages keeps the value the model
                    // arrived with.
                    cachedPage = cache.GetPage<SettlementAccountInfo>(GenericEntityType.TradeSettlementAccount, model.PageTo,
                        UnsortedSortingType.DontCare.ToInt(), ItemStatusNone.DontCare.ToInt());
                    model.Items = cachedPage;
                    HashInfo hashInfo;
                    using (var hashCache = new HashesCache()) {
                        hashInfo = hashCache.Get(GenericEntityType.TradeSettlementAccount);
                        if (hashInfo != null)
                            model.TotalPages = PagesHelper.GetTotalPages(hashInfo.TotalItems, Persistents.ItemsOnPage);
                    }
                }

                if (!ModelCached(model.requestHeader)) {
                    HashInfo savedHashInfo;
                    bool isHashActual;
                    using (var cache = new HashesCache()) {
                        savedHashInfo = cache.Get(GenericEntityType.TradeSettlementAccount);
                        isHashActual = cache.IsUpToDate(GenericEntityType.TradeSettlementAccount);
                    }

                    GetSettlementAccountsContract response = null;

                    // Обновить страницу по запросу или если кэш не пытался обновляться / истек срок
                    if (model.requestHeader.forceUpdate || !isHashActual || model.PageTo != 1) {
                        var request = new GetSettlementAccountsRequestContract {
                            RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage),
                            RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage),
                        };

                        // The stored hash is sent only when both a cached page and a saved hash
                        // exist; if either is missing the request goes out without one.
                        if (cachedPage != null && savedHashInfo != null)
                            // КЭШ заполнен
                            request.Hash = savedHashInfo.Hash;

                        var dal = new SettlementAccountsDAL();
                        response = await dal.GetData(request);

                        // Worked cases: PageTo 1 with a stale hash gives true; PageTo 3 with an
                        // up-to-date hash and no force gives false, so that page is returned but
                        // not cached.
                        model.responseHeader.DataChanged = (model.PageTo == 1 && !isHashActual) || model.requestHeader.forceUpdate;
                        model.Items = response.Items;
                        model.TotalPages = PagesHelper.GetTotalPages(
                            response.TotalCount, Persistents.ItemsOnPage);

                    }
                    else {
                        // Items and TotalPages are reset here as well, replacing the cached page
                        // values set above.
                        model.responseHeader.DataChanged = false; // не обновляли, не знаем изменились ли данные
                        model.Items = null;
                        model.TotalPages = 0;
                    }

                    // Если данные действительно обновились, обновить кэш
                    if (model.responseHeader.DataChanged && response != null) {
                        // For any page other than 1 this list stays empty, and a forced refresh of
                        // a later page leaves the cached accounts and their hash as they were.
                        var cachedItems = new List<DataWithId<SettlementAccountInfo>>();

                        if (model.PageTo == 1)
                            foreach (var item in response.Items)
                                cachedItems.Add(new DataWithId<SettlementAccountInfo>() { Id = item.Id, Data = item });

                        using (var cache = new GenericCache()) {
                            // Кэшируем только первую страницу
                            if (model.PageTo == 1) {
                                // Deleting the whole type first keeps accounts that the new
                                // response no longer contains from staying in the cache.
                                cache.DeleteForType(GenericEntityType.TradeSettlementAccount);
                                cache.AddList(GenericEntityType.TradeSettlementAccount, cachedItems);

                                // With PageFrom and PageTo both 1 and, for example, 20 items per
                                // page, page 1 gets ids 1 to 20 of the response and any further
                                // records stay only in the account list.
                                for (var i = model.PageFrom; i <= model.PageTo; i++) {
                                    var ids = cachedItems.Select(a => a.Id).Skip((i - 1) * Persistents.ItemsOnPage).
                                        Take(Persistents.ItemsOnPage).ToList();
                                    // An empty response stores no page entry, while the hash is
                                    // still saved below.
                                    if (ids.Count == 0)
                                        continue;
                                    using (var pageCache = new PageCache()) {
                                        pageCache.AddPage(GenericEntityType.TradeSettlementAccount, i,
                                            UnsortedSortingType.DontCare.ToInt(), ItemStatusNone.DontCare.ToInt(),
                                            ids);
                                    }
                                }
                            }
                        }
                        // The hash and total are saved only after page 1 is rewritten, so they
                        // describe what the cache now holds.
                        if (model.PageTo == 1)
                            using (var hashCache = new HashesCache())
                                hashCache.Add(GenericEntityType.TradeSettlementAccount,
                                    new HashInfo {Hash = response.Hash, TotalItems = response.TotalCount});
                    }
                }
            }

            DebugDumpModelInfo(model);
            // Ответить в UI
            ReplyToUI<EvPutGetSettlementAccounts>(model);
        }
        protected override void ErrorHandler(Exception exception, JobQueueItem item) {
            // The first job parameter is the model object, so the error reaches the same UI
            // request.
            ReplyErrorToUi<EvPutGetSettlementAccounts>(item.Parameters[0], exception);
        }

        /// <summary>
        /// Обновление «теплого» Кэша счетов фирмы
        /// </summary>
        public static async Task UpdateSettlementAccounts()
        {
            List<SettlementAccountInfo> cachedPage;

            // Only the cached first page matters here; it decides, with the saved hash, whether
            // the request carries a hash.
            using (var cache = new GenericCache())
                cachedPage = cache.GetPage<SettlementAccountInfo>(GenericEntityType.TradeSettlementAccount, 1,
                    UnsortedSortingType.DontCare.ToInt(), ItemStatusNone.DontCare.ToInt());
			HashInfo savedHashInfo;
			bool isHashActual;

            using (var cache = new HashesCache()) {
                savedHashInfo = cache.Get(GenericEntityType.TradeSettlementAccount);
                isHashActual = cache.IsUpToDate(GenericEntityType.TradeSettlementAccount);
            }
            // A hash still up to date ends the refresh with no server call and no cache change.
            if (isHashActual)
                return;


            // The request always covers exactly one first page, at offset 0.
            var request = new GetSettlementAccountsRequestContract {
                RecOnPage = Persistents.ItemsOnPage,
                RecOffset = 0,
            };

            if (cachedPage != null && savedHashInfo != null)
                // КЭШ заполнен
                request.Hash = savedHashInfo.Hash;

            var dal = new SettlementAccountsDAL();
            GetSettlementAccountsContract response = await dal.GetData(request);

            // A null response leaves the existing cache, page and hash untouched.
            if (response == null)
                return;

            // Если данные действительно обновились, обновить кэш
            {
                // Unlike DoWorkAsync, any non-null response rewrites the cache; there is no
                // DataChanged check.
                var cachedItems = response.Items.Select(item =>
                    new DataWithId<SettlementAccountInfo> { Id = item.Id, Data = item })
                    .ToList();

                using (var cache = new GenericCache()) {
                    cache.DeleteForType(GenericEntityType.TradeSettlementAccount);
                    cache.AddList(GenericEntityType.TradeSettlementAccount, cachedItems);

                    // Only the first ItemsOnPage ids form page 1; any surplus records are kept in
                    // the account list but on no page.
                    var ids = cachedItems.Select(a => a.Id).Take(Persistents.ItemsOnPage).ToList();

                    if (ids.Count != 0)
                    {
                        using (var pageCache = new PageCache())
                            pageCache.AddPage(GenericEntityType.TradeSettlementAccount, 1,
                                UnsortedSortingType.DontCare.ToInt(), ItemStatusNone.DontCare.ToInt(), ids);
                    }
                }
                // The hash is written even when the response held no items, recording its
                // TotalCount.
                using (var hashCache = new HashesCache())
                    hashCache.Add(GenericEntityType.TradeSettlementAccount,
                        new HashInfo {Hash = response.Hash, TotalItems = response.TotalCount});
            }
        }
    }
}

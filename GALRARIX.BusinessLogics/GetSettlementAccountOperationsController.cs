/*
 * Handles a UI request for one settlement account's operations, paged and optionally
 * text-filtered, and always answers with an EvPutGetSettlementAccountOperations event. In demo
 * mode the whole cached list is filtered and paged in memory. Otherwise the cached page and stored
 * total are shown first. Then, unless ModelCached holds for the request header, the stored hash
 * decides whether the backend DAL is called. A fresh, unfiltered first page replaces the account's
 * cached rows, page index and hash. All three caches are keyed by entity type, DontCare sorting
 * and status, and the account id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using GALRARIX.DALs;
using GALRARIX.Cache;
using GALRARIX.LocalStorage;
using EventsAndModels;


namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// DoWorkAsync and ErrorHandler override ControllerBase hooks, and both reply with the same
    /// event type, so the UI gets either data or an error for this request.
    /// </summary>
    public class GetSettlementAccountOperationsController : ControllerBase, IJobController
    {
        public GetSettlementAccountOperationsController()
        {
        }

        /// <summary>
        /// The model read from oModel is filled in place and sent back, so Items, TotalPages and
        /// responseHeader.DataChanged are the results.
        /// </summary>
        protected override async Task DoWorkAsync(object[] oModel)
        {
            ModelGetSettlementAccountOperations model = base.GetModel<ModelGetSettlementAccountOperations>(oModel);
            // Checked before any cache or backend access, so an unauthenticated call reads no
            // stored data.
            EnforceAuthenticated();

            //при ошибке сервера будет отображаться последнее состояние без отметки о LoadError = true
            //необходимо сбрасывать список при каждом обращении
            model.Items = null;

            // Starts false so that every path that does not get fresh server data reports no
            // change; only the server branch below can set it true.
            model.responseHeader.DataChanged = false;

            // В кеш мы записали только одну страницу,
            // нет смысла гонять DAL и Round-trip до бекенда, если источник (view) просит не ту страницу
            // Т.о. если данные в кеше отсутствовали, то PageTo больше PageFrom видеть не должны
            if (ModelCached(model.requestHeader) && model.PageTo != model.PageFrom)
                throw new ObjectNotFoundException();

            // Demo mode never reaches the backend: the whole cached list for the account is
            // filtered and paged locally.
            if (DemoMode())
            {
                using (GenericCache cache = new GenericCache())
                {
                    List<OperationInfo> items = cache.GetList<OperationInfo>(GenericEntityType.SettlementAccountOperations, model.Id);
                    items = FilterHelper.FilterSettlementAccountOperationsByTextFilter(items, model.TextFilter);
                    // Pages PageFrom to PageTo are cut from the filtered list, and TotalPages
                    // counts the filtered rows, so a filter also lowers the page count.
                    model.Items = PagesHelper.GetPages<OperationInfo>(items, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
                    model.TotalPages = PagesHelper.GetTotalPages(items.Count, Persistents.ItemsOnPage);
                }
            }
            else
            {
                // при новом запросе на первую страницу всегда обращаемся к серверу
                // также обновление всегда идет по пэйджу 1
                List<OperationInfo> itemsInCache = null;
                //При полнотекстовом фильтре - в кеше всегда ничего нет, поэтому просто получаем то что было сохранено
                if (BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
                {
                    using (GenericCache cache = new GenericCache())
                    {
                        // Only page PageTo is read, keyed by the account id with DontCare sorting
                        // and status; the page index and hash written below use the same keys, so
                        // all of them must change together.
                        itemsInCache = cache.GetPage<OperationInfo>(GenericEntityType.SettlementAccountOperations, model.PageTo,
                            ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(ItemStatusNone.DontCare),
                            model.Id);
                        // The cached page is shown at once, and itemsInCache records that it
                        // existed, which later decides whether the stored hash is sent.
                        model.Items = itemsInCache;
                    }
                    using (HashesCache hc = new HashesCache())
                    {
                        HashInfo hashInfo = hc.Get(GenericEntityType.SettlementAccountOperations, ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                            ConversionHelper.ToInt(ItemStatusNone.DontCare), model.Id);
                        if (hashInfo != null)
                        {
                            // The total is taken from the stored hash of the unfiltered list; with
                            // no stored hash, TotalPages keeps the value the model arrived with.
                            model.TotalPages = PagesHelper.GetTotalPages(hashInfo.TotalItems, Persistents.ItemsOnPage);
                        }
                    }
                }
                else
                {
                    using (GenericCache cache = new GenericCache())
                    {
                        // With a text filter the whole cached list is filtered and returned
                        // unpaged, and itemsInCache stays null, so no hash is sent later.
                        List<OperationInfo> items = cache.GetList<OperationInfo>(GenericEntityType.SettlementAccountOperations, model.Id);
                        model.Items = FilterHelper.FilterSettlementAccountOperationsByTextFilter(items, model.TextFilter);
                    }
                }

                // если из кэша вычитана первая страница, запрашиваем хэши
                if (!ModelCached(model.requestHeader))
                {
                    HashInfo hash;
                    bool hashUpToDate;
                    // The stored hash and its freshness flag are read under the same key as the
                    // cached page.
                    using (HashesCache hc = new HashesCache())
                    {
                        hash = hc.Get(GenericEntityType.SettlementAccountOperations, ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(ItemStatusNone.DontCare), model.Id);
                        hashUpToDate = hc.IsUpToDate(GenericEntityType.SettlementAccountOperations, ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(ItemStatusNone.DontCare), model.Id);
                    }
                    GetSettlementAccountOperationsContract response = null;

                    // The backend is called on a forced refresh, a stale hash, any page other than
                    // 1, or a text filter; only an unfiltered, non-forced page 1 with a fresh hash
                    // skips the call.
                    if (model.requestHeader.forceUpdate || !hashUpToDate || model.PageTo != 1 || !BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
                    {
                        var request = new GetSettlementAccountOperationsRequestContract()
                        {
                            Id = model.Id,
                            SettlementNumber = model.SettlementNumber,
                            TextFilter = model.TextFilter,
                            RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage),
                            RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage)
                        };
                        // The hash is attached only to an unfiltered request for which both a
                        // cached page and a stored hash were found.
                        if (itemsInCache != null && hash != null && BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
                        {
                            request.Hash = hash.Hash;
                        }

                        var dal = new GetSettlementAccountOperationsDAL();
                        response = await dal.GetData(request);

                        // A later page counts as changed only when forced: for page 2 with a stale
                        // hash this is false, so nothing below is cached.
                        model.responseHeader.DataChanged = (model.PageTo == 1 && !hashUpToDate) || model.requestHeader.forceUpdate;

                        // The server rows and total replace the cached page shown earlier.
                        model.Items = response.Items;
                        model.TotalPages = PagesHelper.GetTotalPages(response.TotalCount, Persistents.ItemsOnPage);
                    }
                    else
                    {
                        // For an unfiltered page 1 with a fresh hash, the reply carries no items,
                        // zero pages and DataChanged false.
                        model.responseHeader.DataChanged = false;
                        model.Items = null;
                        model.TotalPages = 0;
                    }
                    // The cache is written only when the data changed and a server reply exists.
                    if (model.responseHeader.DataChanged && response != null)
                    {
                        List<DataWithId<OperationInfo>> itemsWithId = new List<DataWithId<OperationInfo>>();
                        // Rows are wrapped only for page 1, each tied to the account through
                        // ParentId; a forced later page leaves the list empty.
                        if (model.PageTo == 1)
                        {
                            foreach (OperationInfo item in response.Items)
                            {
                                itemsWithId.Add(new DataWithId<OperationInfo>()
                                {
                                    Id = item.Id,
                                    ParentId = model.Id,
                                    Data = item
                                });
                            }
                        }
                        using (var genericCache = new GenericCache())
                        {
                            // A later page or a filtered result is not stored as the account's list,
                            // and the rows already kept for it stay.
                            if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
                            {
                                // The account's old rows are deleted before the new page 1 is
                                // added, so the stored list holds only the rows just received.
                                genericCache.DeleteForType(GenericEntityType.SettlementAccountOperations, model.Id);
                                genericCache.AddList(GenericEntityType.SettlementAccountOperations, itemsWithId);
                                //строим кеш для страниц от первой до запрошенной (относится к списку периодов)
                                for (int p = model.PageFrom; p <= model.PageTo; p++)
                                {
                                    // Page p takes ids starting at index (p-1)*ItemsOnPage. Since
                                    // PageTo is 1 here, at most page 1 is built: with ItemsOnPage
                                    // 20 it stores the first 20 ids.
                                    List<long> ids = itemsWithId.Select(a => a.Id).Skip((p - 1) * Persistents.ItemsOnPage).Take(Persistents.ItemsOnPage).ToList();
                                    // An empty reply writes no page entry.
                                    if (ids.Count != 0)
                                    {
                                        using (var pageCache = new PageCache())
                                        {
                                            pageCache.AddPage(GenericEntityType.SettlementAccountOperations, p,
                                                ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(ItemStatusNone.DontCare),
                                                model.Id, ids);
                                        }
                                    }
                                }
                            }
                        }
                        // A filtered reply or a later page does not replace the hash and total of the account's list.
                        if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
                        using (HashesCache hc = new HashesCache())
                        {
                            // The hash and total are saved with the unsorted, no-status key.
                            hc.Add(GenericEntityType.SettlementAccountOperations, new HashInfo() { Hash = response.Hash, TotalItems = response.TotalCount },
                                ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(ItemStatusNone.DontCare), model.Id);
                        }
                    }
                }
            }
            // Every path that does not throw ends here and sends the filled model to the UI.
            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetSettlementAccountOperations>(model, 0, true);
        }

        /// <summary>
        /// A failure is reported with the same event type as a success, passing the job's first
        /// parameter and the exception.
        /// </summary>
        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            base.ReplyErrorToUi<EvPutGetSettlementAccountOperations>(item.Parameters[0], exception);
        }
    }
}

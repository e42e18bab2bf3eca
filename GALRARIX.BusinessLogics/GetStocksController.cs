using System;
using System.Collections.Generic;
using System.Linq;
using GALRARIX.DataContracts;
using Miretra.EventManager;
using System.Threading.Tasks;
using GALRARIX.DALs;
using GALRARIX.CommonClasses;
using GALRARIX.LocalStorage;

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Job that returns a page range of stocks, filtered by text, using the page cache and a stored
    /// hash to avoid re-fetching unchanged data.
    /// </summary>
    public class GetStocksController : ControllerBase, IJobController
    {
        protected override async Task DoWorkAsync(object[] oModel)
        {
            EventsAndModels.ModelGetStocks m = GetModel<EventsAndModels.ModelGetStocks>(oModel);
            EnforceAuthenticated();
            // Cleared first so a response never carries items from an earlier request.
            m.Items = null;
            
            m.responseHeader.DataChanged = false;
            // A cached request that spans more than one page is rejected outright with
            // ObjectNotFoundException.
            if (((ModelCached(m.requestHeader)) && (m.PageTo != m.PageFrom)))
                throw new ObjectNotFoundException();
            
            if (DemoMode())
            {
                // в тестовом режиме берем данные из кэша с учетом фильтра и страниц
                using (var cache = new GALRARIX.Cache.GenericCache())
                {
                    List<StockInfo> source = cache.GetList<StockInfo>(GenericEntityType.Stocks);
                    source = FilterHelper.FilterStocksByTextFilter(source, m.TextFilter);
                    // Demo mode pages the filtered cache locally; no server call or hash is
                    // involved.
                    m.Items = PagesHelper.GetPages(source, m.PageFrom, m.PageTo, Persistents.ItemsOnPage);
                    m.TotalPages = PagesHelper.GetTotalPages(source.Count, Persistents.ItemsOnPage);
                }
            }
            else
            {
                List<StockInfo> cachedItems = null;
                // если нет фильтра - сначала достаем данные страницы из кэша, чтобы на сервер отправить
                // полученный хэш. Если их нет в кэше - высылаем 0-й хэш, что приведет чтобы данные с сервера пришли
                if (GALRARIX.CommonClasses.BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
                {
                    // достаем кэш
                    using (GALRARIX.Cache.GenericCache cache = new GALRARIX.Cache.GenericCache())
                    {
                        // Cache is read by PageTo only, not PageFrom, so for multi-page ranges
                        // this holds just the last page.
                        cachedItems = cache.GetPage<StockInfo>(GenericEntityType.Stocks, 
                            m.PageTo, 
                            ConversionHelper.ToInt(EventsAndModels.UnsortedSortingType.DontCare), 
                            ConversionHelper.ToInt(EventsAndModels.ItemStatusNone.DontCare), 0);
                        m.Items = cachedItems;
                    }
                    using (GALRARIX.Cache.HashesCache hashCache = new GALRARIX.Cache.HashesCache())
                    {
                        // The hash entry for stocks is keyed by zeros in all three slots; its
                        // TotalItems gives a page count before the server answers.
                        HashInfo hashInfo = hashCache.Get(GenericEntityType.Stocks, 0, 0, 0);
                        // зарядили из кэша количество страниц. Сервис потом сможет переопределить это значение...
                        if (hashInfo != null)
                            m.TotalPages = PagesHelper.GetTotalPages(hashInfo.TotalItems, Persistents.ItemsOnPage);
                    }
                }
                else // устанавливаем значения из кэша с учетом на только текстового фильтра
                {
                    using (GALRARIX.Cache.GenericCache cache = new GALRARIX.Cache.GenericCache())
                    {
                        List<StockInfo> source = cache.GetList<StockInfo>(GenericEntityType.Stocks);
                        // With a filter set, the whole cached list is filtered, with no paging, as
                        // a preview until the server replies.
                        m.Items = FilterHelper.FilterStocksByTextFilter(source, m.TextFilter);
                    }
                }

                // если данные не обновились с прошлого раза и запрошен тот же документ и та же страница - говорим клиенту что данных нет - не рефрешим
                if (!ModelCached(m.requestHeader))
                {
                    HashInfo hashInfo = null;
                    bool upToDate = false;
                    using (GALRARIX.Cache.HashesCache hashCache = new GALRARIX.Cache.HashesCache())
                    {
                        hashInfo = hashCache.Get(GenericEntityType.Stocks, 0, 0, 0);
                        upToDate = hashCache.IsUpToDate(GenericEntityType.Stocks, 0, 0, 0);
                    }

                    GetStocksContract response = null;

                    // The server is skipped only for an unfiltered first page with a current hash
                    // and no forced update; in that case Items is null and TotalPages is 0.
                    if ((m.requestHeader.forceUpdate) || (upToDate == false) || (m.PageTo != 1) || (!BasicTypesHelper.IsNullOrEmpty(m.TextFilter)))
                    {
                        // получаем реальные данные с сервера
                        var request = new GetStocksRequestContract()
                        {
                            TextFilter = m.TextFilter,
                            RecOnPage = PagesHelper.GetRecOnPage(m.PageFrom, m.PageTo, Persistents.ItemsOnPage),
                            RecOffset = PagesHelper.GetRecOffset(m.PageFrom, Persistents.ItemsOnPage)
                        };
                        // если данные нашлись в кэше и нет фильтра - шлем хэш, по которому сервер может не возвращать данные повторно
                        if ((cachedItems != null) && (hashInfo != null) && GALRARIX.CommonClasses.BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
                            request.Hash = hashInfo.Hash;
                        var dal = new GetStocksDAL();
                        response = await dal.GetData(request);
                        // Only a first page that is out of date, or a forced update, counts as
                        // changed; other pages never mark data as changed unless forced.
                        m.responseHeader.DataChanged = ((((m.PageTo == 1) && (!upToDate)) || m.requestHeader.forceUpdate));
                        // Throws if the DAL returns null, because the contract is read without a
                        // check.
                        m.Items = response.Items;
                        // Example: TotalCount 45 with ItemsOnPage 20 would give 3 pages if
                        // GetTotalPages rounds up.
                        m.TotalPages = PagesHelper.GetTotalPages(response.TotalCount, Persistents.ItemsOnPage);
                    }
                    else
                    {
                        m.responseHeader.DataChanged = false;
                        m.Items = null;
                        m.TotalPages = 0;
                    }

                    // если пришедшие данные не нулл - значит они реально пришли, а значит конечно установлены и реальная страница и хэш - сохраняем онные в кэш и хэши, если есть на то основания
                    if ((m.responseHeader.DataChanged) && (response != null))
                    {
                        List<GALRARIX.Cache.DataWithId<StockInfo>> itemsWithId = new List<GALRARIX.Cache.DataWithId<StockInfo>>();
                        // Only the first page's items are gathered; for other pages the list stays
                        // empty.
                        if (m.PageTo == 1)
                            foreach (StockInfo item in response.Items)
                                itemsWithId.Add(new GALRARIX.Cache.DataWithId<StockInfo>() { Id = item.Id, Data = item });
                        using (GALRARIX.Cache.GenericCache cache = new GALRARIX.Cache.GenericCache())
                        {
                            // кэшируем ВСЕ значения ТОЛЬКО первой страницы и только если не стоит фильтр
                            if ((m.PageTo == 1) && GALRARIX.CommonClasses.BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
                            {
                                // Stock cache is wiped only here, right before it is re-added.
                                cache.DeleteForType(GenericEntityType.Stocks, 0);
                                cache.AddList<StockInfo>(GenericEntityType.Stocks, itemsWithId);
                                // Splits the stored Ids into pages of ItemsOnPage. Example:
                                // PageFrom 1, PageTo 1 with 50 items and 20 per page stores Ids
                                // 1–20 as page 1 only.
                                for (int i = m.PageFrom; i <= m.PageTo; i++)
                                {
                                    List<long> pageIds = itemsWithId.
                                        Select(a => a.Id).Skip<long>((i - 1) * Persistents.ItemsOnPage).Take<long>(Persistents.ItemsOnPage).ToList<long>();
                                    // Empty slices are skipped, so no empty page record is
                                    // written.
                                    if (pageIds.Count > 0)
                                        using (GALRARIX.Cache.PageCache pageCache = new GALRARIX.Cache.PageCache())
                                            pageCache.AddPage(GenericEntityType.Stocks, i, ConversionHelper.ToInt(EventsAndModels.UnsortedSortingType.DontCare), ConversionHelper.ToInt(EventsAndModels.ItemStatusNone.DontCare), pageIds);
                                }
                            }
                        }
                        using (GALRARIX.Cache.HashesCache hashCache = new GALRARIX.Cache.HashesCache())
                        {
                            // Only the unfiltered list's hash and total are kept; a filtered
                            // answer or a later page would replace them.
                            if ((m.PageTo == 1) && GALRARIX.CommonClasses.BasicTypesHelper.IsNullOrEmpty(m.TextFilter))
                                hashCache.Add(GenericEntityType.Stocks, new HashInfo()
                                {
                                    Hash = response.Hash,
                                    TotalItems = response.TotalCount
                                }, 0, 0, 0);
                        }
                    }
                }
            }
            DebugDumpModelInfo(m);
            ReplyToUI<EventsAndModels.EvPutGetStocks>(m);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // The model in the first parameter is returned with the error on the normal reply
            // event.
            ReplyErrorToUi<EventsAndModels.EvPutGetStocks>(item.Parameters[0], exception);
        }
    }
}

/*
 * Fills the model with one or more pages of waybills for a list status, with optional contractor,
 * text and date filters, and replies to the UI. The inputs are normalised first: contractor 0,
 * MinValue dates and blank text all count as unset. Demo mode filters, sorts and pages the whole
 * cached list locally. Otherwise a first result comes from the cache: the cached page when no text
 * or date filter is set, or else the locally filtered full list. Unless ModelCached holds, the
 * server is then asked, and an unfiltered page-1 answer refreshes GenericCache, PageCache and
 * HashesCache.
 */
namespace GALRARIX.BusinessLogics
{
    using System;
    using System.Collections.Generic;
    using GALRARIX.CommonClasses;
    using GALRARIX.DataContracts;
    using GALRARIX.LocalStorage;
    using EventsAndModels;
    using DALs;
    using GALRARIX.Cache;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    ///     Формирует запрос к серверу, обрабатывает ответ.
    /// </summary>
    public class GetWaybillsController : ControllerBase, IJobController
    {
        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = this.GetModel<ModelGetWaybills>(oModel);

            this.EnforceAuthenticated();

            // Cleared first, so a path that finds nothing replies with no items and DataChanged
            // false.
            model.Items = null;
            model.responseHeader.DataChanged = false;

            // An unknown list status is rejected before any cache or server access.
            if (model.WaybillStatus == WaybillListStatus.UnknownWaybillListStatus)
                throw new ArgumentException();

            if (this.ModelCached(model.requestHeader))
            {
                // A request answered from cache may cover one page only; a range such as pages 1
                // to 3 throws ObjectNotFoundException.
                if (model.PageTo != model.PageFrom)
                    throw new ObjectNotFoundException();
            }

            if (model.ContractorId.HasValue && model.ContractorId.Value == 0)
            {
                // Contractor 0 becomes null, so the HasValue checks below that decide whether the
                // answer is cached treat it as unset.
                model.ContractorId = null;
            }

            // MinValue is the unset value for both bounds; the checks below compare against it,
            // and the request sends null for it.
            if (model.BeginDate <= DateTime.MinValue)
                model.BeginDate = DateTime.MinValue;
            if (model.EndDate <= DateTime.MinValue)
                model.EndDate = DateTime.MinValue;

            // Whitespace-only text is dropped, so a blank filter neither forces a server request
            // nor blocks caching.
            if (model.TextFilter != null &&
                BasicTypesHelper.IsNullOrEmpty(model.TextFilter.Trim()))
                model.TextFilter = null;

            // Stays true only when the cached page is used; below it decides whether the stored
            // hash state is read.
            bool filterWithoutServer = true;

            if (this.DemoMode())
            {
                // Достаем все накладные из кеша
                using (var cache = new GenericCache())
                {
                    // Demo data never goes to the server; all filtering, sorting and paging happen
                    // on the cached list.
                    var waybillsAll = cache.GetList<WaybillInfo>(GenericEntityType.Waybill);
                    var waybillsFiltered = FilterHelper.FilterWaybillsByWaybillStatus(waybillsAll, model.WaybillStatus);
                    waybillsFiltered = FilterHelper.FilterWaybillsByContractor(waybillsFiltered, model.ContractorId);
                    waybillsFiltered = FilterHelper.FilterWaybillsByTextFilter(waybillsFiltered, model.TextFilter);
                    waybillsFiltered = FilterHelper.FilterWaybillsByBeginEndDate(waybillsFiltered, model.BeginDate, model.EndDate);
                    // Newest date first, then name descending, before the pages are cut.
                    waybillsFiltered = waybillsFiltered.OrderByDescending(waybill => waybill.WaybillDate).ThenByDescending(waybill => waybill.Name).ToList();
                    // Takes pages PageFrom to PageTo of ItemsOnPage items each, while TotalPages
                    // counts all filtered items.
                    model.Items = PagesHelper.GetPages(waybillsFiltered, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
                    model.TotalPages = PagesHelper.GetTotalPages(waybillsFiltered.Count, Persistents.ItemsOnPage);
                }

            }
            else
            {
                List<WaybillInfo> waybills = null;
                // Without text or date filters, the stored page list can answer at once.
                if (BasicTypesHelper.IsNullOrEmpty(model.TextFilter) &&
                        model.BeginDate == DateTime.MinValue &&
                        model.EndDate == DateTime.MinValue)
                {
                    using (var cache = new GenericCache())
                    {
                        // The page key is PageTo, DontCare sorting, the status and 0, matching the
                        // keys that AddPage and HashesCache.Add write below.
                        var allWaybillsFirstPage = cache.GetPage<WaybillInfo>(
                             GenericEntityType.Waybill, model.PageTo, ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                              ConversionHelper.ToInt(model.WaybillStatus), 0);
                        // The contractor filter applies to this one cached page only, so fewer
                        // items than a full page may be returned.
                        waybills = FilterHelper.FilterWaybillsByContractor(allWaybillsFirstPage, model.ContractorId);
                        model.Items = waybills;
                    }
                    using (var c = new HashesCache())
                    {
                        var hashInfo = c.Get(GenericEntityType.Waybill, ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                               ConversionHelper.ToInt(model.WaybillStatus), 0);
                        // Without a stored hash, TotalPages is left as it was.
                        if (hashInfo != null)
                            model.TotalPages = PagesHelper.GetTotalPages(hashInfo.TotalItems, Persistents.ItemsOnPage);
                    }
                }
                else
                {
                    // With text or dates, the whole cached list is filtered locally, and
                    // isUpToDate stays false, so the server is always asked.
                    filterWithoutServer = false;
                    using (var cache = new GenericCache())
                    {
                        var waybillsAll = cache.GetList<WaybillInfo>(GenericEntityType.Waybill);
                        waybillsAll = FilterHelper.FilterWaybillsByWaybillStatus(waybillsAll, model.WaybillStatus);
                        waybillsAll = FilterHelper.FilterWaybillsByContractor(waybillsAll, model.ContractorId);
                        waybillsAll = FilterHelper.FilterWaybillsByBeginEndDate(waybillsAll, model.BeginDate, model.EndDate);
                        model.Items = FilterHelper.FilterWaybillsByTextFilter(waybillsAll, model.TextFilter);
                    }
                }

                // Requests marked as cached stop here and reply with the local result.
                if (!this.ModelCached(model.requestHeader))
                {
                    HashInfo hashInfo = null;
                    bool isUpToDate = false;
                    if (filterWithoutServer)
                    {
                        using (var cache = new HashesCache())
                        {
                            hashInfo = cache.Get(GenericEntityType.Waybill,
                                               ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                                               ConversionHelper.ToInt(model.WaybillStatus),
                                               0);
                            // Checks the same status key; hashInfo is kept so its Hash can be sent
                            // with the request.
                            isUpToDate =
                                cache.IsUpToDate(GenericEntityType.Waybill,
                                                 ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                                                 ConversionHelper.ToInt(model.WaybillStatus),
                                                 0);
                        }
                    }
                    GetWaybillsContract answer = null;
                    // Example: page 1 with no text, an up-to-date hash and no forceUpdate skips
                    // the server; any PageTo other than 1 always asks it.
                    if ((model.requestHeader.forceUpdate || !isUpToDate || model.PageTo != 1 || !BasicTypesHelper.IsNullOrEmpty(model.TextFilter)))
                    {

                        var request = new GetWaybillsRequestContract();

                        request.TextFilter = model.TextFilter;

                        // PagesHelper derives the offset and count from the page range, so one
                        // request covers PageFrom through PageTo.
                        request.RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
                        request.RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage);
                        request.WaybillListStatus = ConversionHelper.ToInt(model.WaybillStatus);
                        request.ContractorId = model.ContractorId;
                        // Dates are sent as yyyy-MM-dd strings, and an unset MinValue is sent as
                        // null.
                        request.BeginDate = model.BeginDate == DateTime.MinValue ? null : model.BeginDate.ToString("yyyy-MM-dd");
                        request.EndDate = model.EndDate == DateTime.MinValue ? null : model.EndDate.ToString("yyyy-MM-dd");

                        // The hash is sent only when the cached page path ran, a hash is stored
                        // and no text or date filter is set, i.e. for the unfiltered list of this
                        // status.
                        if (waybills != null && hashInfo != null && BasicTypesHelper.IsNullOrEmpty(model.TextFilter) && model.BeginDate == DateTime.MinValue && model.EndDate == DateTime.MinValue)
                            request.Hash = hashInfo.Hash;

                        var dal = new GetWaybillsDAL();
                        answer = await dal.GetData(request);

                        // Only an out-of-date page-1 request or a forced one counts as changed;
                        // e.g. page 2 with an up-to-date hash gets fresh items but DataChanged
                        // false, so nothing below is cached.
                        model.responseHeader.DataChanged = (model.PageTo == 1 && !isUpToDate) || model.requestHeader.forceUpdate;
                        // The server items replace any cached or locally filtered items set above.
                        model.Items = answer.Items;
                        model.TotalPages = PagesHelper.GetTotalPages(answer.TotalCount, Persistents.ItemsOnPage);

                    }
                    else
                    {
                        // The cache is current here: the reply carries no items and 0 pages,
                        // replacing the cached page placed in the model above.
                        model.responseHeader.DataChanged = false;
                        model.Items = null;
                        model.TotalPages = 0;
                    }


                    //заполнение кеша
                    if (model.responseHeader.DataChanged && answer != null)
                    {
                        // Заполняем основную хеш-таблицу

                        var itemsWithIds = new List<DataWithId<WaybillInfo>>();
                        // Only page-1 answers become cache entries; for later pages itemsWithIds
                        // stays empty.
                        if (model.PageTo == 1)
                        {
                            foreach (var w in answer.Items)
                                itemsWithIds.Add(new DataWithId<WaybillInfo> { Id = w.Id, Data = w });
                        }
                        using (var cache = new GenericCache())
                        {
                            // Only the unfiltered list is stored in the page cache, because its
                            // keys have no slot for text, date or contractor filters.
                            if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter) && model.BeginDate == DateTime.MinValue && model.EndDate == DateTime.MinValue && !model.ContractorId.HasValue)
                            {
                                // Stores the items by id; the loop then records which ids make up
                                // each page.
                                cache.AddList(GenericEntityType.Waybill, itemsWithIds);
                                for (var i = model.PageFrom; i <= model.PageTo; ++i)
                                {
                                    // Page i takes ids from index (i - 1) * ItemsOnPage, e.g. page
                                    // 1 from index 0 and page 2 from index ItemsOnPage.
                                    var ids = itemsWithIds
                                        .Select(a => a.Id)
                                        .Skip((i - 1) * Persistents.ItemsOnPage)
                                        .Take(Persistents.ItemsOnPage)
                                        .ToList();

                                    // An empty slice writes no page entry.
                                    if (ids.Count == 0)
                                        continue;

                                    // Список ключей на страницу
                                    using (var pageCache = new PageCache())
                                    {
                                        pageCache.AddPage(GenericEntityType.Waybill, i, ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                                            ConversionHelper.ToInt(model.WaybillStatus), ids);
                                    }
                                }
                            }
                        }
                        // нужно записать в кеш еще и хэш для списка
                        // The hash and total belong to the unfiltered list of this status, so a
                        // filtered answer or a later page does not replace them.
                        if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter) && model.BeginDate == DateTime.MinValue && model.EndDate == DateTime.MinValue && !model.ContractorId.HasValue)
                        using (var c = new HashesCache())
                        {
                            // Stored under the same status key that the cached-page path reads, so
                            // the next page-1 request can compare hashes through IsUpToDate.
                            c.Add(GenericEntityType.Waybill, new HashInfo { Hash = answer.Hash, TotalItems = answer.TotalCount },
                                          ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                                          ConversionHelper.ToInt(model.WaybillStatus), 0);
                        }
                    }
                }
            }

            this.DebugDumpModelInfo(model);
            // Every path of this method that does not throw ends here, including demo and cached
            // results.
            ReplyToUI(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // The queued model goes back to the UI with the exception under EvPutGetWaybills.
            ReplyErrorToUi<EvPutGetWaybills>(item.Parameters[0], exception);
        }
    }
}

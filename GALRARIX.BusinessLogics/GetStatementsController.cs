/*
 * Handles a UI request for the statements list, filtered by status and optionally by contractor,
 * text and date range, and paged, then answers with EvPutGetStatements. The input is normalized
 * first: an unknown status is rejected, and a contractor id of 0 or a blank text filter becomes
 * null. In demo mode the cached list is filtered, sorted and paged locally. Otherwise the cached
 * page for the status and contractor is shown. Then, unless ModelCached holds, the backend is
 * asked for rows. An unfiltered, undated first page is written back to the list, page index and
 * hash under the status and contractor key.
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
    /// DoWorkAsync and ErrorHandler override ControllerBase hooks, and both reply with
    /// EvPutGetStatements, so the UI receives either data or an error for this request.
    /// </summary>
    public class GetStatementsController : ControllerBase, IJobController
    {
        public GetStatementsController()
        {
        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            // The model is filled in place and returned; Items, TotalPages and
            // responseHeader.DataChanged carry the result.
            ModelGetStatements model = base.GetModel<ModelGetStatements>(oModel);
            EnforceAuthenticated();

            //при ошибке сервера будет отображаться последнее состояние без отметки о LoadError = true
            //необходимо сбрасывать список при каждом обращении
            model.Items = null;

            model.responseHeader.DataChanged = false;
            // An unknown status is rejected before any cache work, because the status is part of
            // every cache key and of the server request.
            if (model.StatementListStatus == StatementListStatus.UnknownStatementListStatus)
            {
                throw new ArgumentException();
            }

            // В кеш мы записали только одну страницу,
            // нет смысла гонять DAL и Round-trip до бекенда, если источник (view) просит не ту страницу
            // Т.о. если данные в кеше отсутствовали, то PageTo больше PageFrom видеть не должны
            if (ModelCached(model.requestHeader) && model.PageTo != model.PageFrom)
                throw new ObjectNotFoundException();

            // A contractor id of 0 means no contractor. Null is sent to the server, and the cache
            // keys map null back to 0, so both forms share one cache slot.
            if (model.ContractorId.HasValue && model.ContractorId.Value == 0)
            {
                model.ContractorId = null;
            }

            if (model.BeginDate <= DateTime.MinValue) model.BeginDate = DateTime.MinValue;
            if (model.EndDate <= DateTime.MinValue) model.EndDate = DateTime.MinValue;

            // This flag only decides whether the stored hash is read. When it is false,
            // hashUpToDate stays false and the backend is still called below.
            bool shouldRequestData = true;

            // A filter made only of whitespace counts as no filter everywhere below; a non-blank
            // filter is kept untrimmed.
            if (model.TextFilter != null && BasicTypesHelper.IsNullOrEmpty(model.TextFilter.Trim()))
            {
                model.TextFilter = null;
            }

            if (DemoMode())
            {
                using (GenericCache cache = new GenericCache())
                {
                    // Demo data is read as one list under parent 0, and the status, contractor,
                    // text and date filters all apply before sorting.
                    List<StatementInfo> items = cache.GetList<StatementInfo>(GenericEntityType.Statements, 0);
                    items = FilterHelper.FilterStatementsByStatementStatus(items, model.StatementListStatus);
                    items = FilterHelper.FilterStatementsByContractor(items, model.ContractorId);
                    items = FilterHelper.FilterStatementsByTextFilter(items, model.TextFilter);
                    items = FilterHelper.FilterStatementsByBeginEndDate(items, model.BeginDate, model.EndDate);
                    // Statements are ordered newest date first, with ties broken by name
                    // descending, and paging follows that order.
                    items = items
                        .OrderByDescending(statement => statement.StatementDate)
                        .ThenByDescending(statement => statement.Name)
                        .ToList<StatementInfo>();
                    // The pages and the page count both come from the filtered, sorted list.
                    model.Items = PagesHelper.GetPages<StatementInfo>(items, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
                    model.TotalPages = PagesHelper.GetTotalPages(items.Count, Persistents.ItemsOnPage);
                }
            }
            else
            {
                // при новом запросе на первую страницу всегда обращаемся к серверу
                // также обновление всегда идет по пэйджу 1
                List<StatementInfo> itemsInCache = null;
                //При полнотекстовом фильтре или указании дат - в кеше всегда ничего нет, поэтому просто получаем то что было сохранено
                if (BasicTypesHelper.IsNullOrEmpty(model.TextFilter) && model.BeginDate == DateTime.MinValue && model.EndDate == DateTime.MinValue)
                {
                    using (GenericCache cache = new GenericCache())
                    {
                        // Only the unfiltered, undated list has a cached page index, keyed by
                        // DontCare sorting, the status and the contractor id (0 for none); page
                        // PageTo is read from it.
                        model.Items = cache.GetPage<StatementInfo>(GenericEntityType.Statements, model.PageTo,
                            ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                            ConversionHelper.ToInt(model.StatementListStatus),
                            model.ContractorId.HasValue ? model.ContractorId.Value : 0);
                    }
                    using (HashesCache hc = new HashesCache())
                    {
                        HashInfo hashInfo = hc.Get(GenericEntityType.Statements, ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(model.StatementListStatus), model.ContractorId.HasValue ? model.ContractorId.Value : 0);
                        if (hashInfo != null)
                        {
                            // The total comes from the stored hash under the same key; with no
                            // stored hash, TotalPages keeps its incoming value.
                            model.TotalPages = PagesHelper.GetTotalPages(hashInfo.TotalItems, Persistents.ItemsOnPage);
                        }
                    }
                }
                //Полнотекстовый фильтр или дата - в кеше всегда ничего нет, запрашиваем с сервера просто сразу из кеша
                else
                {
                    // A text or date view skips the hash lookup; the cached list is filtered by
                    // status, dates and text and returned unpaged until the server answers.
                    shouldRequestData = false;
                    using (GenericCache cache = new GenericCache())
                    {
                        List<StatementInfo> items = cache.GetList<StatementInfo>(GenericEntityType.Statements, 0);
                        items = FilterHelper.FilterStatementsByStatementStatus(items, model.StatementListStatus);
                        items = FilterHelper.FilterStatementsByBeginEndDate(items, model.BeginDate, model.EndDate);
                        model.Items = FilterHelper.FilterStatementsByTextFilter(items, model.TextFilter);
                    }
                }

                // если из кэша вычитана первая страница, запрашиваем хэши
                if (!ModelCached(model.requestHeader))
                {
                    HashInfo hash = null;
                    bool hashUpToDate = false;
                    if (shouldRequestData)
                    {
                        using (HashesCache hc = new HashesCache())
                        {
                            // The hash and its freshness flag use the same status and contractor
                            // key as the cached page.
                            hash = hc.Get(GenericEntityType.Statements, ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(model.StatementListStatus), model.ContractorId.HasValue ? model.ContractorId.Value : 0);
                            hashUpToDate = hc.IsUpToDate(GenericEntityType.Statements, ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(model.StatementListStatus), model.ContractorId.HasValue ? model.ContractorId.Value : 0);
                        }
                    }
                    GetStatementsContract response = null;

                    // The backend is called unless the view is an unfiltered page 1 that is not
                    // forced and has a fresh hash. A text or date view always gets here, because
                    // its hashUpToDate stays false.
                    if (model.requestHeader.forceUpdate || !hashUpToDate || model.PageTo != 1 || !BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
                    {
                        // RecOnPage and RecOffset span pages PageFrom to PageTo. Dates are sent as
                        // year-month-day text with a four-digit year, or as null when left at
                        // MinValue.
                        var request = new GetStatementsRequestContract()
                        {
                            TextFilter = model.TextFilter,
                            RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage),
                            RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage),
                            StatementListStatus = ConversionHelper.ToInt(model.StatementListStatus),
                            ContractorId = model.ContractorId,
                            BeginDate = (model.BeginDate == DateTime.MinValue) ? null : model.BeginDate.ToString("yyyy-MM-dd"),
                            EndDate = (model.EndDate == DateTime.MinValue) ? null : model.EndDate.ToString("yyyy-MM-dd"),
                        };
                        // The hash is only considered for an unfiltered, undated request, the same
                        // condition under which it was stored.
                        if (itemsInCache != null && hash != null && BasicTypesHelper.IsNullOrEmpty(model.TextFilter) && model.BeginDate == DateTime.MinValue && model.EndDate == DateTime.MinValue)
                        {
                            request.Hash = hash.Hash;
                        }

                        var dal = new GetStatementsDAL();
                        response = await dal.GetData(request);

                        // For a text or date view on page 1 this is true, since no hash was read;
                        // the storage conditions below still keep such answers out of the cache.
                        model.responseHeader.DataChanged = (model.PageTo == 1 && !hashUpToDate) || model.requestHeader.forceUpdate;

                        // The server rows and total replace whatever cached rows were shown
                        // earlier.
                        model.Items = response.Items;
                        model.TotalPages = PagesHelper.GetTotalPages(response.TotalCount, Persistents.ItemsOnPage);
                    }
                    else
                    {
                        // Reached only for an unfiltered, undated page 1 with a fresh hash and no
                        // forced update.
                        model.responseHeader.DataChanged = false;
                        model.Items = null;
                        model.TotalPages = 0;
                    }
                    if (model.responseHeader.DataChanged && response != null)
                    {
                        List<DataWithId<StatementInfo>> itemsWithId = new List<DataWithId<StatementInfo>>();
                        // Rows are wrapped only for page 1; AddList takes no status or contractor,
                        // so those keys exist only in the page index and hash.
                        if (model.PageTo == 1)
                        {
                            foreach (StatementInfo item in response.Items)
                            {
                                itemsWithId.Add(new DataWithId<StatementInfo>()
                                {
                                    Id = item.Id,
                                    Data = item
                                });
                            }
                        }
                        using (var genericCache = new GenericCache())
                        {
                            // Only an unfiltered, undated page 1 is stored, matching the only case
                            // in which a cached page is read back.
                            if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter) && model.BeginDate == DateTime.MinValue && model.EndDate == DateTime.MinValue)
                            {
                                genericCache.AddList(GenericEntityType.Statements, itemsWithId);
                                //строим кеш для страниц от первой до запрошенной (относится к списку периодов)
                                for (int p = model.PageFrom; p <= model.PageTo; p++)
                                {
                                    // Page p holds ids starting at index (p-1)*ItemsOnPage. With
                                    // PageTo 1, at most page 1 is built: the first 20 ids when
                                    // ItemsOnPage is 20.
                                    List<long> ids = itemsWithId.Select(a => a.Id).Skip((p - 1) * Persistents.ItemsOnPage).Take(Persistents.ItemsOnPage).ToList();
                                    // An empty reply writes no page entry.
                                    if (ids.Count != 0)
                                    {
                                        using (var pageCache = new PageCache())
                                        {
                                            pageCache.AddPage(GenericEntityType.Statements, p,
                                                ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                                                ConversionHelper.ToInt(model.StatementListStatus),
                                                model.ContractorId.HasValue ? model.ContractorId.Value : 0,
                                                ids);
                                        }
                                    }
                                }
                            }
                        }
                        // A text or date filtered answer or a later page does not replace the hash and total of the list.
                        if (model.PageTo == 1 && BasicTypesHelper.IsNullOrEmpty(model.TextFilter) && model.BeginDate == DateTime.MinValue && model.EndDate == DateTime.MinValue)
                        using (HashesCache hc = new HashesCache())
                        {
                            // The hash and total are saved under the same sorting, status and
                            // contractor key that Get and IsUpToDate read on the next request.
                            hc.Add(GenericEntityType.Statements, new HashInfo() { Hash = response.Hash, TotalItems = response.TotalCount },
                                ConversionHelper.ToInt(UnsortedSortingType.DontCare),
                                ConversionHelper.ToInt(model.StatementListStatus),
                                model.ContractorId.HasValue ? model.ContractorId.Value : 0);
                        }
                    }
                }
            }
            // Every path that does not throw ends here and sends the model to the UI.
            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetStatements>(model, 0, true);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // A failure is reported with the same event type as a success, passing the job's first
            // parameter and the exception.
            base.ReplyErrorToUi<EvPutGetStatements>(item.Parameters[0], exception);
        }
    }
}

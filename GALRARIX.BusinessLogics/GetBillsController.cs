/*
 * Answers a bill-list request with one page range, using a cache for the plain list and the server
 * for everything else. In demo mode the stored bill list is filtered, sorted and paged in memory.
 * Otherwise an unfiltered request first reads the cached page and the saved hash and total for its
 * sorting and status. Unless the request is cache-only, the server is asked when needed, and a
 * changed unfiltered answer starting at page 1 is written to the list, page and hash caches. The
 * model goes back through ReplyToUI, and any exception goes back through ErrorHandler.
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
    /// Pages the bill list by payment status, contractor, project, text and date range. Only the
    /// plain list of one payment status is cached (keyed like the resets in SaveBill and
    /// DeleteBill); any other filter always asks the server.
    /// </summary>
    public class GetBillsController : ControllerBase, IJobController
    {
        public GetBillsController()
        {
        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelGetBills>(oModel);
            EnforceAuthenticated();

            model.Items = null;
            model.responseHeader.DataChanged = false;

            // A cache-only request (ModelCached) can be served for a single page only, so a range
            // ends in ObjectNotFoundException, which JobQueueItem.Run passes to ErrorHandler.
            if (ModelCached(model.requestHeader) && model.PageTo != model.PageFrom)
                throw new ObjectNotFoundException();

            // MinValue stands for "no bound" from here on: it keeps the request unfiltered and is
            // sent to the server as a null date.
            if (model.BeginDate <= DateTime.MinValue) model.BeginDate = DateTime.MinValue;
            if (model.EndDate <= DateTime.MinValue) model.EndDate = DateTime.MinValue;

            // This sorting and status pair keys both the page cache and the hash cache, so the
            // reads below and the writes after the server call must use the same two numbers.
            int sorting = ConversionHelper.ToInt<UnsortedSortingType>(UnsortedSortingType.CreationDate);
            int status = ConversionHelper.ToInt<BillListStatus>(model.PaymentStatus);
            // A null contractor or project id counts as 0, which means no filter; any one of these
            // conditions makes the request skip the cache entirely.
            bool filtered = !BasicTypesHelper.IsNullOrEmpty(model.TextFilter) ||
                model.BeginDate != DateTime.MinValue || model.EndDate != DateTime.MinValue ||
                (model.ContractorId ?? 0) != 0 || (model.ProjectId ?? 0) != 0;

            if (DemoMode())
            {
                using (var cache = new GenericCache())
                {
                    // Demo mode has no server, so the whole stored list is filtered here and
                    // TotalPages comes from the filtered count.
                    var items = cache.GetList<BillInfo>(GenericEntityType.BillList);
                    items = FilterHelper.FilterBillsByPaymentStatus(items, model.PaymentStatus);
                    items = FilterHelper.FilterBillsByContractorAndProject(items, model.ContractorId, model.ProjectId);
                    items = FilterHelper.FilterBillsByTextFilter(items, model.TextFilter);
                    items = FilterHelper.FilterBillsByBeginEndDate(items, model.BeginDate, model.EndDate);
                    // Newest bill first, then name descending, as the other document lists.
                    items = items.OrderByDescending(bill => bill.BillDate).ThenByDescending(bill => bill.Name).ToList();
                    model.Items = PagesHelper.GetPages(items, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
                    model.TotalPages = PagesHelper.GetTotalPages(items.Count, Persistents.ItemsOnPage);
                }
            }
            else
            {
                List<BillInfo> cachedPage = null;
                HashInfo savedHashInfo = null;
                bool isHashActual = false;

                if (!filtered)
                {
                    using (var cache = new GenericCache())
                    {
                        // The page looked up is PageTo, not PageFrom; cachedPage stays null when
                        // nothing is stored for that page.
                        cachedPage = cache.GetPage<BillInfo>(GenericEntityType.BillList, model.PageTo, sorting, status);
                    }
                    using (var hashCache = new HashesCache())
                    {
                        savedHashInfo = hashCache.Get(GenericEntityType.BillList, sorting, status);
                        // isHashActual decides whether page 1 may be served from the cache without
                        // asking the server.
                        isHashActual = hashCache.IsUpToDate(GenericEntityType.BillList, sorting, status);
                    }
                    // The cached page is put in the model first, so a cache-only request replies
                    // with it unchanged.
                    model.Items = cachedPage;
                    if (savedHashInfo != null)
                        model.TotalPages = PagesHelper.GetTotalPages(savedHashInfo.TotalItems, Persistents.ItemsOnPage);
                }

                if (!ModelCached(model.requestHeader))
                {
                    GetBillsContract response = null;

                    // Example: with no filter, PageTo 1, an up-to-date hash and no forced update,
                    // no request is made; the same request for PageTo 2 goes to the server.
                    if (model.requestHeader.forceUpdate || !isHashActual || model.PageTo != 1 || filtered)
                    {
                        var request = new GetBillsRequestContract
                        {
                            TextFilter = model.TextFilter,
                            RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage),
                            RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage),
                            PaymentStatus = status,
                            ContractorId = model.ContractorId,
                            ProjectId = model.ProjectId,
                            BeginDate = (model.BeginDate == DateTime.MinValue) ? null : model.BeginDate.ToString("yyyy-MM-dd"),
                            EndDate = (model.EndDate == DateTime.MinValue) ? null : model.EndDate.ToString("yyyy-MM-dd")
                        };

                        // The hash is sent only when both a cached page and a saved hash exist, so
                        // the server can compare against what is held here.
                        if (cachedPage != null && savedHashInfo != null)
                            request.Hash = savedHashInfo.Hash;

                        response = await new GetBillsDAL().GetData(request);

                        // DataChanged is true only for page 1 with a stale hash, or for a forced
                        // update; otherwise the answer is shown but not cached.
                        model.responseHeader.DataChanged = (model.PageTo == 1 && !isHashActual) || model.requestHeader.forceUpdate;
                        model.Items = response.Items;
                        model.TotalPages = PagesHelper.GetTotalPages(response.TotalCount, Persistents.ItemsOnPage);
                    }
                    else
                    {
                        // Nothing was asked for: the UI keeps the cached page it already has.
                        model.Items = null;
                        model.TotalPages = 0;
                    }

                    // Only an unfiltered answer starting at page 1 is cached, under this status.
                    if (model.responseHeader.DataChanged && response != null && response.Items != null && model.PageFrom == 1 && !filtered)
                    {
                        // Each bill is wrapped with its own id, so the page cache can refer to it
                        // by id.
                        var cachedItems = response.Items.Select(item => new DataWithId<BillInfo> { Id = item.Id, Data = item }).ToList();

                        using (var cache = new GenericCache())
                        {
                            // The bills go into the same BillList store that the demo branch reads
                            // as a whole.
                            cache.AddList(GenericEntityType.BillList, cachedItems);
                        }
                        using (var pageCache = new PageCache())
                        {
                            // The answer starts at PageFrom, which is 1 here, so page p takes the
                            // items from index (p-1)*ItemsOnPage onward. For PageFrom 1 and PageTo
                            // 3, page 2 gets the second block of ItemsOnPage items. Empty trailing
                            // pages are not stored.
                            for (var p = model.PageFrom; p <= model.PageTo; p++)
                            {
                                var ids = cachedItems.Select(a => a.Id).Skip((p - 1) * Persistents.ItemsOnPage).Take(Persistents.ItemsOnPage).ToList();
                                if (ids.Count != 0)
                                    pageCache.AddPage(GenericEntityType.BillList, p, sorting, status, ids);
                            }
                        }
                        using (var hashCache = new HashesCache())
                        {
                            // The server's total is saved with the hash, so later cached replies
                            // can compute TotalPages without a request.
                            hashCache.Add(GenericEntityType.BillList, new HashInfo { Hash = response.Hash, TotalItems = response.TotalCount }, sorting, status);
                        }
                    }
                }
            }

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetBills>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // The error reply is tied to the model the UI sent, Parameters[0].
            ReplyErrorToUi<EvPutGetBills>(item.Parameters[0], exception);
        }
    }
}

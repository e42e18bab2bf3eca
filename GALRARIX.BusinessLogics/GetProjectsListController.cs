/*
 * Answers a project-list request with one page range, filtered only by text. In demo mode the
 * stored project list is filtered and paged in memory. Otherwise the saved hash and its freshness
 * are read first, and an unfiltered request also reads the cached page. Unless the request is
 * cache-only, the server is asked on a forced update, a stale hash, a later page or a filter. A
 * changed unfiltered answer starting at page 1 replaces the whole project cache, its pages and its
 * hash. The reply goes through ReplyToUI, and errors go through ErrorHandler.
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
    /// Pages the firm's projects, filtered by number. Only the unfiltered first pages are cached,
    /// with the server's hash and total.
    /// </summary>
    public class GetProjectsListController : ControllerBase, IJobController
    {
        public GetProjectsListController()
        {
        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelGetProjectsList>(oModel);
            EnforceAuthenticated();

            model.Items = null;
            model.responseHeader.DataChanged = false;

            // Only one page range was cached, so a cached request for a range cannot be served.
            if (ModelCached(model.requestHeader) && model.PageTo != model.PageFrom)
                throw new ObjectNotFoundException();

            // The text filter is the only filter, so an empty or null text means the cacheable,
            // unfiltered list.
            bool filtered = !BasicTypesHelper.IsNullOrEmpty(model.TextFilter);

            if (DemoMode())
            {
                using (var cache = new GenericCache())
                {
                    // In demo mode the full stored list is filtered in memory; TotalPages counts
                    // only the matching projects.
                    var items = FilterHelper.FilterProjectsByTextFilter(cache.GetList<ProjectInfo>(GenericEntityType.Projects), model.TextFilter);
                    model.Items = PagesHelper.GetPages(items, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
                    model.TotalPages = PagesHelper.GetTotalPages(items.Count, Persistents.ItemsOnPage);
                }
            }
            else
            {
                List<ProjectInfo> cachedPage = null;
                HashInfo savedHashInfo;
                bool isHashActual;

                // The hash is read even for a filtered request, because isHashActual also feeds
                // into DataChanged below.
                using (var hashCache = new HashesCache())
                {
                    savedHashInfo = hashCache.Get(GenericEntityType.Projects);
                    isHashActual = hashCache.IsUpToDate(GenericEntityType.Projects);
                }

                if (!filtered)
                {
                    using (var cache = new GenericCache())
                    {
                        // Projects have no sorting or status variants, so 0 and 0 are the fixed
                        // keys used when both reading and writing pages.
                        cachedPage = cache.GetPage<ProjectInfo>(GenericEntityType.Projects, model.PageTo, 0, 0);
                    }
                    // The cached page goes into the model first, so a cache-only request replies
                    // with it.
                    model.Items = cachedPage;
                    if (savedHashInfo != null)
                        model.TotalPages = PagesHelper.GetTotalPages(savedHashInfo.TotalItems, Persistents.ItemsOnPage);
                }

                if (!ModelCached(model.requestHeader))
                {
                    GetProjectsListContract response = null;

                    // Example: with no filter, PageTo 1 and a fresh hash, no request is made; any
                    // text filter always makes one.
                    if (model.requestHeader.forceUpdate || !isHashActual || model.PageTo != 1 || filtered)
                    {
                        var request = new GetProjectsListRequestContract
                        {
                            TextFilter = model.TextFilter,
                            RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage),
                            RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage)
                        };

                        // The hash lets the server answer "not modified" for the page held here.
                        if (cachedPage != null && savedHashInfo != null && !filtered)
                            request.Hash = savedHashInfo.Hash;

                        response = await new GetProjectsListDAL().GetData(request);

                        // A filtered request for page 1 with a stale hash also sets DataChanged,
                        // but the caching step below still skips it because it checks the filter
                        // again.
                        model.responseHeader.DataChanged = (model.PageTo == 1 && !isHashActual) || model.requestHeader.forceUpdate;
                        model.Items = response.Items;
                        model.TotalPages = PagesHelper.GetTotalPages(response.TotalCount, Persistents.ItemsOnPage);
                    }
                    else
                    {
                        // Nothing was asked for: the UI keeps the cached page it already has.
                        model.Items = null;
                        // TotalPages 0 together with null Items tells the UI to keep what it
                        // shows.
                        model.TotalPages = 0;
                    }

                    // Only an unfiltered answer starting at page 1 replaces the cache.
                    if (model.responseHeader.DataChanged && response != null && response.Items != null && model.PageFrom == 1 && !filtered)
                    {
                        // Each project is wrapped with its own id, so pages can be stored as lists
                        // of ids.
                        var cachedItems = response.Items.Select(item => new DataWithId<ProjectInfo> { Id = item.Id, Data = item }).ToList();

                        using (var cache = new GenericCache())
                        {
                            // The stored list is cleared before the new one is added, so projects
                            // no longer in the answer do not stay in the cache.
                            cache.DeleteForType(GenericEntityType.Projects);
                            cache.AddList(GenericEntityType.Projects, cachedItems);
                        }
                        using (var pageCache = new PageCache())
                        {
                            // Old pages are dropped too; otherwise they could still point at ids
                            // removed just above.
                            pageCache.DeleteForType(GenericEntityType.Projects);
                            for (var p = model.PageFrom; p <= model.PageTo; p++)
                            {
                                // Page p takes items from index (p-1)*ItemsOnPage onward in the
                                // answer, which starts at page 1. For PageTo 2, page 1 gets the
                                // first ItemsOnPage ids and page 2 gets the next block. Empty
                                // pages are not stored.
                                var ids = cachedItems.Select(a => a.Id).Skip((p - 1) * Persistents.ItemsOnPage).Take(Persistents.ItemsOnPage).ToList();
                                if (ids.Count != 0)
                                    pageCache.AddPage(GenericEntityType.Projects, p, 0, 0, ids);
                            }
                        }
                        using (var hashCache = new HashesCache())
                        {
                            // The hash and total are stored without sorting or status keys,
                            // matching the Get and IsUpToDate calls above.
                            hashCache.Add(GenericEntityType.Projects, new HashInfo { Hash = response.Hash, TotalItems = response.TotalCount });
                        }
                    }
                }
            }

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutGetProjectsList>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // The error reply is tied to the model the UI sent, Parameters[0].
            ReplyErrorToUi<EvPutGetProjectsList>(item.Parameters[0], exception);
        }
    }
}

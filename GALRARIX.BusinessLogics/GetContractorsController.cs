using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using EventsAndModels;
using GALRARIX.LocalStorage;
using GALRARIX.DALs;
using GALRARIX.ServiceFacade;
using GALRARIX.DataContracts;
using GALRARIX.Cache;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// Job that loads one or more pages of contractors into the model and replies to the UI with
	/// EvPutGetContractors.
	/// </summary>
	public class GetContractorsController : ControllerBase, IJobController
	{
		public GetContractorsController()
		{
		}

		protected async override Task DoWorkAsync(Object[] oModel)
		{
			var model = GetModel<ModelGetContractors>(oModel);

			EnforceAuthenticated();
			
			// Cleared first so no stale items or change flag from an earlier run of the same model
			// reach the UI.
			model.Items = null;
			model.responseHeader.DataChanged = false;

			// A cached-only request may cover just one page; a page range with the cached flag set
			// is rejected as not found.
			if (ModelCached(model.requestHeader) && (model.PageTo != model.PageFrom)) 
				throw new ObjectNotFoundException();

			//if the demo mode, do filtering & sorting manually, all data is in the cache
			if (DemoMode())
			{
				using (var cache = new GenericCache())
				{
					// In demo mode the cache holds the whole list, so sorting, filtering and
					// paging are all done here in memory.
					var allContractors = cache.GetList<ContractorInfo>(GenericEntityType.Contractor, 0);

					//sort
					allContractors = FilterHelper.SortContractorsByName(allContractors);

					//filter
					allContractors = FilterHelper.FilterContractorsByTextFilter(allContractors, model.TextFilter);

					//paging
					model.Items = PagesHelper.GetPages(allContractors, model.PageFrom, model.PageTo, Persistents.ItemsOnPage);
					// Page count comes from the filtered list, so a filter that matches nothing
					// gives the total for zero items.
					model.TotalPages = PagesHelper.GetTotalPages(allContractors.Count, Persistents.ItemsOnPage);
				}
			}
			else
			{
				List<ContractorInfo> contractors = null;

				//First, gt contractors list from cache if any
				if (BasicTypesHelper.IsNullOrEmpty(model.TextFilter)) 
				{
					using (var cache = new GenericCache())
					{
						// Without a text filter, the cached page for this sorting is shown at
						// once, before any server check.
						contractors = cache.GetPage<ContractorInfo>(GenericEntityType.Contractor, model.PageTo, model.Sorting.ToInt(), ItemStatusNone.DontCare.ToInt(), 0);
						model.Items = contractors;
					}

					using (var hashCache = new HashesCache())
					{
						// The hash record also stores the total item count, which is the only
						// local source for the page count.
						var hash = hashCache.Get(GenericEntityType.Contractor, model.Sorting.ToInt(), 0, 0);
						if (hash != null) 
							model.TotalPages = PagesHelper.GetTotalPages(hash.TotalItems, Persistents.ItemsOnPage);
					}
				} 
				else
				{
					using (var cache = new GenericCache())
					{
						// Filtered lists are never stored as pages, so the filter runs over every
						// cached contractor.
						var allContractors = cache.GetList<ContractorInfo>(GenericEntityType.Contractor, 0);
					
						//sort sine cached elements are not sorted by default
						allContractors = FilterHelper.SortContractorsByName(allContractors);

						model.Items = FilterHelper.FilterContractorsByTextFilter(allContractors, model.TextFilter);
					}
				}

				//go further only if the model is not cached
				if (!ModelCached(model.requestHeader))
				{
					//checker if the cache is valid
					var cachedDataValid = false;
					HashInfo hashInfo;
					using (var hashCache = new HashesCache())
					{
						// Read before the request so its hash can be sent for comparison with the
						// server's data.
						hashInfo = hashCache.Get(GenericEntityType.Contractor, model.Sorting.ToInt(), 0, 0);

						//check if the cache is fresh enough
						cachedDataValid = hashCache.IsUpToDate(GenericEntityType.Contractor, model.Sorting.ToInt(), 0, 0);
					}

					//request from server if forced, if requested page != 1, if filtered or if cache is out of date
					ContractorsContract response = null;
					// The server is skipped only for an unforced, unfiltered first page whose
					// cache is still up to date.
					if (model.requestHeader.forceUpdate || !cachedDataValid || (model.PageTo != 1) || !BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
					{
						var contractorsRequest = new ContractorsRequestContract
						{
							TextFilter = model.TextFilter,
							RecOnPage = PagesHelper.GetRecOnPage(model.PageFrom, model.PageTo, Persistents.ItemsOnPage),
							RecOffset = PagesHelper.GetRecOffset(model.PageFrom, Persistents.ItemsOnPage),
							SortingType = model.Sorting.ToInt(),
						};
					
						// The hash is sent only when there is a cached page to fall back on and no
						// filter is set.
						if ((contractors != null) && (hashInfo != null) && BasicTypesHelper.IsNullOrEmpty(model.TextFilter)) 
							contractorsRequest.Hash = hashInfo.Hash;
					
						var contractorsDal = new ContractorsDAL();
						response = await contractorsDal.GetData(contractorsRequest);

						// Only a first page fetched because the cache was stale, or a forced
						// update, counts as changed; later pages and filtered results do not.
						model.responseHeader.DataChanged = (((model.PageTo == 1) && (!cachedDataValid)) || (model.requestHeader.forceUpdate));

						model.Items = response.Items;
						model.TotalPages = PagesHelper.GetTotalPages(response.TotalCount, Persistents.ItemsOnPage);
					}
					else
					{
						model.responseHeader.DataChanged = false;
						// Nothing new was fetched, so items and page count are cleared instead of
						// echoing the cached page.
						model.Items = null;
						model.TotalPages = 0;
					}

					// update cache if it is first page
					if ((model.responseHeader.DataChanged) && (response != null))
					{
						var cachedItems = new List<DataWithId<ContractorInfo>>();

						//Update cache only if first page is retrieved
						if (model.PageTo == 1)
						{
							foreach (ContractorInfo item in response.Items)
							{
								cachedItems.Add(new DataWithId<ContractorInfo>() { Id = item.Id, Data = item });
							}
						}

						using (var cache = new GenericCache())
						{
							//update cache only if first page is retrieved
							if ((model.PageTo == 1) && (BasicTypesHelper.IsNullOrEmpty(model.TextFilter)))
							{
								cache.AddList(GenericEntityType.Contractor, cachedItems);

								// The loop runs only when PageTo is 1; the id slicing gives
								// ItemsOnPage ids per page, e.g. with 20 per page, page 2 takes
								// ids 21 to 40.
								for (int pageNumber = model.PageFrom; pageNumber <= model.PageTo; pageNumber++)
								{
									//for each page create ids
									var ids = cachedItems.Select(cachedItem => cachedItem.Id).Skip((pageNumber - 1) * Persistents.ItemsOnPage).Take(Persistents.ItemsOnPage).ToList();

									//Add them to page cache
									if (ids.Count > 0) 
										using (var pagecache = new PageCache())
											pagecache.AddPage(GenericEntityType.Contractor, pageNumber, model.Sorting.ToInt(), ItemStatusNone.DontCare.ToInt(), ids);
								}
							}
						}

						//Hash cache updated for the unfiltered first page only
						using (var hashCache = new HashesCache())
						{
							// A filtered answer or a later page would replace the unfiltered list's hash and total.
							if ((model.PageTo == 1) && BasicTypesHelper.IsNullOrEmpty(model.TextFilter))
								hashCache.Add(GenericEntityType.Contractor, new HashInfo() { Hash = response.Hash, TotalItems = response.TotalCount }, model.Sorting.ToInt(), 0, 0);
						}

					} //end of if cache update required

				} //end of if not cached

			} //end of if not demo

			DebugDumpModelInfo(model);
			ReplyToUI<EvPutGetContractors>(model, 0, true);
		}

		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutGetContractors>(item.Parameters[0], exception);
		}
	}
}

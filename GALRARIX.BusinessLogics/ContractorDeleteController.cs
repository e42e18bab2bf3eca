/*
 * Deletes a contractor by id and replies with EvPutContractorDelete. In demo mode the contractor
 * exists only as a GenericCache entry, so removing that entry is the whole delete. Online, the
 * server delete through DeleteContractorDAL runs first. After it, cached contractor entries,
 * cached pages and the list hashes for the six sortings are all dropped, so later list reads
 * cannot reuse data that still holds the deleted contractor.
 */
using System;
using System.Threading.Tasks;
using EventsAndModels;
using GALRARIX.CommonClasses;
using GALRARIX.LocalStorage;
using GALRARIX.DALs;
using GALRARIX.ServiceFacade;
using GALRARIX.DataContracts;
using GALRARIX.Cache;

namespace GALRARIX.BusinessLogics
{
	public class ContractorDeleteController : ControllerBase, IJobController
	{
		public ContractorDeleteController()
		{
		}


		protected async override System.Threading.Tasks.Task DoWorkAsync(Object[] oModel)
		{
			var model = GetModel<ModelContractorDelete>(oModel);

			EnforceAuthenticated();

			if (DemoMode())
			{
				//demo mode

				using (var cache = new GenericCache())
				{
					cache.Delete(GenericEntityType.Contractor, model.Id, 0);
				}
			}
			else
			{
				//online - call DAL
				var contractorDal = new DeleteContractorDAL();
				var contractorRequest = new DeleteContractorRequestContract() { Id = model.Id };
				// Awaited before invalidation; if this call throws, none of the cache clearing
				// below runs.
				await contractorDal.GetData(contractorRequest);

				//invalidate cache
				using(var gencache = new GenericCache())
				{
					// Clears the whole contractor type, not only model.Id, because cached pages
					// and totals also count the deleted contractor.
					gencache.DeleteForType(GenericEntityType.Contractor, 0);
				}

				//invalidate pages cache
				using (var pagescache = new PageCache())
				{
					pagescache.DeleteForType(GenericEntityType.Contractor, 0);
				}

				//invalidate hashes cache
				using (var hashCache = new HashesCache()) 
				{
					//invalidate 6 sortings kinds for obj_id == 0 and obj_type == 0
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.Default.ToInt(), 0, 0);
					// Each sorting keeps its own hash, so any new ContractorSortingType value
					// needs its own Reset here and in ContractorModifyController.
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByBills.ToInt(), 0, 0);
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByActs.ToInt(), 0, 0);
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByWayBill.ToInt(), 0, 0);
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByDebitOperation.ToInt(), 0, 0);
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByCreditOperation.ToInt(), 0, 0);
				}
			}

			DebugDumpModelInfo(model);
			ReplyToUI<EvPutContractorDelete>(model, 0, true);
		}


		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutContractorDelete>(item.Parameters[0], exception);
		}
	}
}

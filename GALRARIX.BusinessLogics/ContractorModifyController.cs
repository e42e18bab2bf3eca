/*
 * Saves a new or existing contractor and replies with the saved model as EvPutContractorModify. In
 * demo mode a contractor with Id 0 gets a random unused id, and the contractor is then written
 * straight into GenericCache. Online, it is sent through SaveContractorDAL and the server's
 * returned copy is kept. Afterwards the contractor entries, pages and the hashes for six sortings
 * are invalidated, in the same way as ContractorDeleteController.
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
	public class ContractorModifyController : ControllerBase, IJobController
	{
		public ContractorModifyController()
		{
		}


		protected async override Task DoWorkAsync(Object[] oModel)
		{
			var model = GetModel<ModelContractorModify>(oModel);

			EnforceAuthenticated();

			// Runs before both branches, so the demo cache and the server receive the same
			// processed contractor.
			model.Contractor = EmptyFieldsHelper.Process(model.Contractor);
			if (DemoMode())
			{
				//demo mode

				//Find unused ID (range 1 to 1 000 000)
				if (model.Contractor.Id == 0)
				{
					// Id 0 marks a new contractor; an existing one keeps its id and overwrites its
					// cache entry below.
					model.Contractor.Id = GenerateNewContractorId();
				}

				using (var cache = new GenericCache())
				{
					cache.AddOrUpdateEntry(GenericEntityType.Contractor, model.Contractor.Id, model.Contractor);
				}
			
			}
			else
			{
				//online - call DAL
				var contractorDal = new SaveContractorDAL();
				var contractorRequest = new SaveContractorRequestContract()
				{
					ContractorInfo = model.Contractor,
				};

				var contractorResponse = await contractorDal.GetData(contractorRequest);
				if (contractorResponse != null)
				{
					// The reply carries the server's copy. A null response keeps the locally
					// processed contractor.
					model.Contractor = contractorResponse.ContractorInfo;
				}

				//invalidate cache
				using (var gencache = new GenericCache())
				{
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
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByBills.ToInt(), 0, 0);
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByActs.ToInt(), 0, 0);
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByWayBill.ToInt(), 0, 0);
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByDebitOperation.ToInt(), 0, 0);
					hashCache.Reset(GenericEntityType.Contractor, ContractorSortingType.ByCreditOperation.ToInt(), 0, 0);
				}
			}

			DebugDumpModelInfo(model);
			ReplyToUI<EvPutContractorModify>(model, 0, true);
		}

		

		/// <summary>
		/// demo mode only. 
		/// </summary>
		/// <returns></returns>
		static int GenerateNewContractorId()
		{
			int id;

			// The (Int32) cast keeps only the low 32 bits of the tick count for the seed.
			var rand = new Random((Int32)DateTime.Now.Ticks);
			using(var cache = new GenericCache())
			{
				do
				{
					// The upper bound of Next is exclusive, so ids fall between 1 and 999999. A
					// drawn id is kept only if no contractor is cached under it; otherwise another
					// is drawn.
					id = rand.Next(1, 1000000);
	
					//make sure this one is not already in the cache
					if(cache.GetValue<ContractorInfo>(GenericEntityType.Contractor, id, 0) == null) break;
				}
				while (true);
			}

			return id;
		}


		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutContractorModify>(item.Parameters[0], exception);
		}
	}
}

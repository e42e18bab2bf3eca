/*
 * Loads one contractor by id into the model and sends it back to the UI as EvPutContractor. In
 * demo mode, or when ModelCached reports the request header as cached, the contractor is read from
 * GenericCache. Otherwise it is fetched from the server through GetContractorDAL.
 * EnforceAuthenticated runs before any cache or server access, and failures are reported through
 * ErrorHandler.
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
	public class ContractorController : ControllerBase, IJobController
	{
		public ContractorController()
		{
		}


		protected async override Task DoWorkAsync(Object[] oModel)
		{
			var model = GetModel<ModelContractor>(oModel);

			EnforceAuthenticated();

			if (DemoMode())
			{
				using (var cache = new GenericCache())
				{
					var contractor = cache.GetValue<ContractorInfo>(GenericEntityType.Contractor, model.Id, 0);

					model.Contractor = contractor;
				}
			}
			else
			{
				//if contractor data is in the genericCache, return it immediately
				//otherwise go to server
				if (ModelCached(model.requestHeader))
				{
					using (var cache = new GenericCache())
					{
						var contractor = cache.GetValue<ContractorInfo>(GenericEntityType.Contractor, model.Id, 0);

						model.Contractor = contractor;
					}
				}
				else
				{
					//if online -> call DAL, return
					if (!DemoMode())
					{
						var contractorDal = new GetContractorDAL();
						var contractorRequest = new GetContractorRequestContract { Id = model.Id };

						var contractorResponse = await contractorDal.GetData(contractorRequest);

						// A null response leaves model.Contractor as it came in the request model,
						// and the reply below is still sent.
						if (contractorResponse != null)
						{
							model.Contractor = contractorResponse.ContractorInfo;
						}
					}
				}
			} //end of else if demo

			DebugDumpModelInfo(model);
			ReplyToUI<EvPutContractor>(model, 0, true);
		}

		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			// Errors are reported under the same event type as a successful reply.
			ReplyErrorToUi<EvPutContractor>(item.Parameters[0], exception);
		}
	}
}

using System;
using System.Threading.Tasks;
using GALRARIX.DataContracts;
using GALRARIX.DALs;
using EventsAndModels;

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Job that reports the status of the firm's bank statement requests.
    /// </summary>
    public class GetAllBankStatementController : ControllerBase, IJobController
    {
        public GetAllBankStatementController()
        {
        }

        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelGetAllBankStatement>(oModel);
            EnforceAuthenticated();

            if (DemoMode())
            {
                // Demo requests are always accepted (see RequestBankStatementForSettlementAccount),
                // so they are reported as pending.
                model.RequestStatus = (int)BankStatementRequestStatus.BankRequestPending;
            }
            else
            {
                var result = await new GetAllBankStatementsDAL().GetData(new GetAllBankStatementRequestContract());
                model.RequestStatus = result.RequestStatus;
            }

            DebugDumpModelInfo(model);
            ReplyToUI<EvPutAllBankStatement>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutAllBankStatement>(item.Parameters[0], exception);
        }
    }
}

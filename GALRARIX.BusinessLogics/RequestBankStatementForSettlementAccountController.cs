/*
 * Asks for a bank statement for a settlement account and reports the request's status, message and
 * estimate to the UI through an EvPutRequestBankStatementForSettlementAccount reply. Demo mode
 * fills fixed pending values, while normal mode sends the model's Id and SettlementNumber through
 * the DAL and copies the server's answer into the model.
 */
using System;
using GALRARIX.DataContracts;
using Miretra.EventManager;
using System.Threading.Tasks;
using GALRARIX.DALs;
using GALRARIX.LocalStorage;

namespace GALRARIX.BusinessLogics
{
    public class RequestBankStatementForSettlementAccountController : ControllerBase, IJobController
    {
        protected override async Task DoWorkAsync(object[] oModel)
        {
            EventsAndModels.ModelRequestBankStatementForSettlementAccount m = GetModel<EventsAndModels.ModelRequestBankStatementForSettlementAccount>(oModel);
            EnforceAuthenticated();
            if (DemoMode())
            {
                // для тестов в тестовом режиме возвращаем всегда успешный запрос
                m.BankStatementRequestStatus = BankStatementRequestStatus.BankRequestPending;
                m.RequestStatusMessage = "";
                m.BankStatementEstimate = 10;
            }
            else
            {
                // реальный режим работы - отсылаем запрос на сервер
                var requestDal = new RequestBankStatementForSettlementAccountDAL();
                var requestContract = new RequestBankStatementForSettlementAccountRequestContract()
                {
                    Id = m.Id,
                    SettlementNumber = m.SettlementNumber,
                };
                RequestBankStatementForSettlementAccountContract result = await requestDal.GetData(requestContract);
                // When the DAL returns null, the three status fields keep whatever values the
                // incoming model already had, and the reply is still sent.
                if (result != null)
                {
                    m.BankStatementRequestStatus = result.BankStatementRequestStatus;
                    m.RequestStatusMessage = result.RequestStatusMessage;
                    m.BankStatementEstimate = result.BankStatementEstimate;
                }
            }
            DebugDumpModelInfo(m);
            ReplyToUI<EventsAndModels.EvPutRequestBankStatementForSettlementAccount>(m);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // Errors are replied to the UI for the same event, using the queued model from
            // item.Parameters[0].
            ReplyErrorToUi<EventsAndModels.EvPutRequestBankStatementForSettlementAccount>(item.Parameters[0], exception);
        }
    }
}

/*
 * Builds a summary of recent bills, statements and waybills and sends it to the UI as an
 * EvPutGetLastDocumentsInfo reply. In demo mode it starts from a placeholder with zero counts and
 * empty lists. It then overwrites each document kind found in the local GenericCache with that
 * kind's full count and the three entries with the highest Id. The GetLast* helpers pick those
 * entries using their descending-Id comparers and map them to short-info contracts. Otherwise it
 * sends a request through GetLastDocumentsInfoDAL and uses the server's contract as returned, and
 * ErrorHandler turns failures into an error reply for the same event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALRARIX.DataContracts;
using Miretra.EventManager;
using System.Threading.Tasks;
using GALRARIX.DALs;
using GALRARIX.LocalStorage;

namespace GALRARIX.BusinessLogics
{
    public class GetLastDocumentsInfoController : ControllerBase, IJobController
    {
        protected override async Task DoWorkAsync(object[] oModel)
        {
            EventsAndModels.ModelGetLastDocumentsInfo m = GetModel<EventsAndModels.ModelGetLastDocumentsInfo>(oModel);
            EnforceAuthenticated();
            if (DemoMode())
            {
                // для тестов в тестовом режиме создаем заглушку с нулевыми значениями и списками
                m.LastDocumentsInfo = new GetLastDocumentsInfoContract()
                {
                    BillCount = 0,
                    StatementCount = 0,
                    WaybillCount = 0,
                    LastBills = new List<BillShortInfo>(),
                    LastStatements = new List<StatementShortInfo>(),
                    LastWaybills = new List<WaybillShortInfo>()
                };
                // если есть сохраненные данные, возвращаем из сохраненных данных
                using (var cache = new GALRARIX.Cache.GenericCache())
                {
                    // When a kind is absent from the cache (null), the placeholder's zero count
                    // and empty list stay in place; an empty cached list gives the same result
                    // through the helper's guard.
                    List<BillInfo> cachedBills = cache.GetList<BillInfo>((GALRARIX.CommonClasses.GenericEntityType.BillList));
                    if (cachedBills != null)
                    {
                        // The count is the whole cached list, not the number of entries returned;
                        // with 10 cached bills BillCount is 10 while LastBills holds 3.
                        m.LastDocumentsInfo.BillCount = cachedBills.Count;
                        // GetLastBills sorts cachedBills in place, so the list instance obtained
                        // from the cache ends up reordered by descending Id.
                        m.LastDocumentsInfo.LastBills = GetLastBills(cachedBills);
                    }
                    List<StatementInfo> cachedStatements = cache.GetList<StatementInfo>(GALRARIX.CommonClasses.GenericEntityType.Statements);
                    if (cachedStatements != null)
                    {
                        m.LastDocumentsInfo.StatementCount = cachedStatements.Count;
                        m.LastDocumentsInfo.LastStatements = GetLastStatements(cachedStatements);
                    }
                    List<WaybillInfo> cachedWaybills = cache.GetList<WaybillInfo>(GALRARIX.CommonClasses.GenericEntityType.Waybill);
                    if (cachedWaybills != null)
                    {
                        m.LastDocumentsInfo.WaybillCount = cachedWaybills.Count;
                        m.LastDocumentsInfo.LastWaybills = GetLastWaybills(cachedWaybills);
                    }
                }
            }
            else
            {
                // реальный режим работы - запрашиваем последние данные с сервера
                var dalGetLastDocumentsInfo = new GetLastDocumentsInfoDAL();
                // The request contract is sent with no fields set here, so the server chooses
                // which and how many documents to return.
                GetLastDocumentsInfoRequestContract requestContract = new GetLastDocumentsInfoRequestContract();
                // The server result replaces the whole contract, so in this mode no placeholder
                // lists exist and the fields are whatever the DAL returns.
                m.LastDocumentsInfo = await dalGetLastDocumentsInfo.GetData(requestContract);
            }
            DebugDumpModelInfo(m);
            // The reply goes out after the debug dump, with the same model object in both modes.
            ReplyToUI<EventsAndModels.EvPutGetLastDocumentsInfo>(m);
        }

        /// <summary>
        /// Reverses the natural Id order so List.Sort puts the largest Id first; for Ids 5, 9 and 2
        /// the order becomes 9, 5, 2, and equal Ids compare as 0.
        /// </summary>
        private class BillsByIdComparer : IComparer<BillInfo>
        {
            public int Compare(BillInfo x, BillInfo y)
            {
                if (x.Id < y.Id)
                    return 1;
                else if (x.Id > y.Id)
                    return -1;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Returns at most three entries, fewer when the list is shorter, and a new empty list
        /// rather than null for null or empty input.
        /// </summary>
        private static List<BillShortInfo> GetLastBills(List<BillInfo> bills)
        {
            if (bills == null || bills.Count == 0)
                return new List<BillShortInfo>();
            bills.Sort(new BillsByIdComparer());
            return bills.Take(3).Select(bill => new BillShortInfo()
            {
                Id = bill.Id,
                Name = bill.Name,
                ContractorName = bill.ContractorName,
                ContractorId = Convert.ToInt32(bill.ContractorId),
                BillDate = bill.BillDate,
                PaymentStatus = bill.PaymentStatus,
                Sum = bill.Sum,
                SumNds = bill.SumNDS,
                SumWithNds = bill.SumWithNDS,
                DeadTimeForBill = bill.DeadTimeForBill
            }).ToList();
        }

        private class StatementsByIdComparer : IComparer<StatementInfo>
        {
            public int Compare(StatementInfo x, StatementInfo y)
            {
                if (x.Id < y.Id)
                    return 1;
                else if (x.Id > y.Id)
                    return -1;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Works the same way as GetLastBills: sorts the caller's list in place by descending Id
        /// and maps at most three entries, with StatementStatus copied into Status.
        /// </summary>
        private static List<StatementShortInfo> GetLastStatements(List<StatementInfo> statements)
        {
            if (statements == null || statements.Count == 0)
                return new List<StatementShortInfo>();
            statements.Sort(new StatementsByIdComparer());
            return statements.Take(3).Select(statement => new StatementShortInfo()
            {
                Id = statement.Id,
                Name = statement.Name,
                ContractorName = statement.ContractorName,
                ContractorId = Convert.ToInt32(statement.ContractorId),
                StatementDate = statement.StatementDate,
                Status = statement.StatementStatus,
                Sum = statement.Sum,
                SumNds = statement.SumNDS,
                SumWithNds = statement.SumWithNDS
            }).ToList();
        }

        private class WaybillsByIdComparer : IComparer<WaybillInfo>
        {
            public int Compare(WaybillInfo x, WaybillInfo y)
            {
                if (x.Id < y.Id)
                    return 1;
                else if (x.Id > y.Id)
                    return -1;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Same pattern for waybills: an in-place descending-Id sort, then at most three entries,
        /// with WaybillStatus copied into Status.
        /// </summary>
        private static List<WaybillShortInfo> GetLastWaybills(List<WaybillInfo> waybills)
        {
            if (waybills == null || waybills.Count == 0)
                return new List<WaybillShortInfo>();
            waybills.Sort(new WaybillsByIdComparer());
            return waybills.Take(3).Select(waybill => new WaybillShortInfo()
            {
                Id = waybill.Id,
                Name = waybill.Name,
                ContractorName = waybill.ContractorName,
                ContractorId = Convert.ToInt32(waybill.ContractorId),
                WaybillDate = waybill.WaybillDate,
                Status = waybill.WaybillStatus,
                Sum = waybill.Sum,
                SumNds = waybill.SumNDS,
                SumWithNds = waybill.SumWithNDS
            }).ToList();
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // item.Parameters[0] is the model the job was queued with, so the error reply answers
            // the same request as a normal reply would.
            ReplyErrorToUi<EventsAndModels.EvPutGetLastDocumentsInfo>(item.Parameters[0], exception);
        }
    }
}

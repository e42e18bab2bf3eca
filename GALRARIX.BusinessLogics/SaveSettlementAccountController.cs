/*
 * Two job controllers save and delete a firm's settlement account on the server, then invalidate
 * the cached account lists. Each validates ids in the model, refuses demo mode and calls its DAL.
 * Only after that call returns does it clear the generic, page and hash caches for the plain and
 * with-balance account lists. A DAL exception skips the invalidation and goes to ErrorHandler.
 * Deletion also drops the cache entries for the single deleted account.
 */
using System;
using GALRARIX.DataContracts;
using EventsAndModels;
using GALRARIX.DALs;
using GALRARIX.CommonClasses;
using System.Threading.Tasks;
using GALRARIX.Cache;
using Miretra.Logger;
using Kayako;
using AM = EventsAndModels;
using CM = GALRARIX.CommonClasses;

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Сохраняет расчетный счет на сервере.
    /// </summary>
    public class SaveSettlementAccountController : ControllerBase, IJobController
    {
        public SaveSettlementAccountController() { }

        protected override async Task DoWorkAsync(params object[] oModel)
        {
            var query = GetModel<ModelSaveSettlementAccount>(oModel);
            EnforceAuthenticated();
            // An empty account number fails with ArgumentNullException, and a zero FirmId or
            // BankId fails with ArgumentException. Both checks come before the demo check.
            if (query.SettlementAccountInfo.SettlementNumber.IsNullOrEmpty()) throw new ArgumentNullException();
            if ((query.SettlementAccountInfo.FirmId == 0) || (query.SettlementAccountInfo.BankId == 0)) throw new ArgumentException();
            if (DemoMode()) throw new NotAllowedInDemoException { ErrorDescription = "Редактирование расчетных счетов в демо-режиме невозможно." };
            var dal = new SaveSettlementAccountDAL();
            // Id is sent as given and IsPrimary is passed through unchanged. The server's returned
            // Id is written back afterwards.
            var request = new SaveSettlementAccountRequestContract { Id = query.SettlementAccountInfo.Id, FirmId = query.SettlementAccountInfo.FirmId,
                SettlementNumber = query.SettlementAccountInfo.SettlementNumber, BankId = query.SettlementAccountInfo.BankId, IsPrimary = query.SettlementAccountInfo.IsPrimary };

            SaveSettlementAccountContract answer =
                await dal.GetData(request);

            // answer.Id replaces the model's Id, so a model sent with Id 0 comes back carrying
            // answer.Id. IsDeleted is then forced to false in the reply.
            query.SettlementAccountInfo.Id = answer.Id;
            query.SettlementAccountInfo.IsDeleted = false;
            // Both account lists (plain and with balances) are dropped from the generic, page and
            // hash caches after any save; leaving one would serve the old list.
            using (var cache = new GenericCache())
            {
                cache.DeleteForType(GenericEntityType.SettlementAccountWithBalance, 0);
                cache.DeleteForType(GenericEntityType.TradeSettlementAccount, 0);
            }
            using (var cache = new PageCache())
            {
                cache.DeleteForType(GenericEntityType.SettlementAccountWithBalance, 0);
                cache.DeleteForType(GenericEntityType.TradeSettlementAccount, 0);
            }
            using (var cache = new HashesCache())
            {
                // Hash entries are reset with the DontCare sorting value converted to int and
                // zeros for the last two arguments, for the same two list types cleared above.
                cache.Reset(GenericEntityType.SettlementAccountWithBalance, ConversionHelper.ToInt(UnsortedSortingType.DontCare), 0, 0);
                cache.Reset(GenericEntityType.TradeSettlementAccount, ConversionHelper.ToInt(UnsortedSortingType.DontCare), 0, 0);
            }
            DebugDumpModelInfo(query);
            ReplyToUI<EvPutSaveSettlementAccount>(query);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutSaveSettlementAccount>(item.Parameters[0], exception);
        }
    }

    /// <summary>
    /// Удаляет указанный расчетный счет с сервера.
    /// </summary>
    public class DeleteSettlementAccountController : ControllerBase, IJobController
    {
        public DeleteSettlementAccountController() { }

        protected override async Task DoWorkAsync(params object[] oModel)
        {
            var query = GetModel<ModelDeleteSettlementAccount>(oModel);
            EnforceAuthenticated();
            // Both FirmId and Id must be nonzero. Demo mode is refused after this check, without a
            // custom description.
            if ((query.FirmId == 0) || (query.Id == 0)) throw new ArgumentException();
            if (DemoMode()) throw new NotAllowedInDemoException();
            var dal = new DeleteSettlementAccountDAL();
            var request = new DeleteSettlementAccountRequestContract { FirmId = query.FirmId, Id = query.Id };

            // The answer is not read. Reaching the next line means the DAL call completed without
            // throwing, and only then are the caches touched.
            await dal.GetData(request);
            using (var cache = new GenericCache())
            {
                cache.DeleteForType(GenericEntityType.SettlementAccountWithBalance, 0);
                cache.DeleteForType(GenericEntityType.TradeSettlementAccount, 0);
                // Besides the two lists, the deleted account's own SettlementAccountInfo entry,
                // keyed by its Id, is removed from each cache.
                cache.DeleteForType(GenericEntityType.SettlementAccountInfo, query.Id);
            }
            using (var cache = new PageCache())
            {
                cache.DeleteForType(GenericEntityType.SettlementAccountWithBalance, 0);
                cache.DeleteForType(GenericEntityType.TradeSettlementAccount, 0);
                cache.DeleteForType(GenericEntityType.SettlementAccountInfo, query.Id);
            }
            using (var cache = new HashesCache())
            {
                cache.Reset(GenericEntityType.SettlementAccountWithBalance, ConversionHelper.ToInt(UnsortedSortingType.DontCare), 0, 0);
                cache.Reset(GenericEntityType.TradeSettlementAccount, ConversionHelper.ToInt(UnsortedSortingType.DontCare), 0, 0);
                // The single-account hash reset passes the DontCare item status and the account
                // Id, where the list resets pass zeros.
                cache.Reset(GenericEntityType.SettlementAccountInfo, ConversionHelper.ToInt(UnsortedSortingType.DontCare), ConversionHelper.ToInt(ItemStatusNone.DontCare), query.Id);
            }
            DebugDumpModelInfo(query);
            ReplyToUI<EvPutDeleteSettlementAccount>(query);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutDeleteSettlementAccount>(item.Parameters[0], exception);
        }
    }
}

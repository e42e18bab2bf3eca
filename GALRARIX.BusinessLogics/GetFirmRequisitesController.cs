/*
 * Three job controllers read, save and e-mail a firm's requisites. Each takes its model from the
 * job parameters, requires an authenticated session, and answers the UI with a matching put event,
 * or with an error reply through ErrorHandler. Reading and saving share the generic cache entry of
 * type FirmRequisites, keyed by firm id: a save writes the server's answer there, and demo mode
 * reads only from it. Saving and sharing refuse to run in demo mode.
 */
using System;
using GALRARIX.DataContracts;
using EventsAndModels;
using GALRARIX.DALs;
using GALRARIX.CommonClasses;
using System.Threading.Tasks;
using GALRARIX.Cache;
using Kayako;
using Miretra.Logger;

namespace GALRARIX.BusinessLogics
{
    public partial class GetFirmRequisitesController : ControllerBase, IJobController
    {
        public GetFirmRequisitesController() { }

        protected override async Task DoWorkAsync(params object[] oModel)
        {
            var query = GetModel<ModelGetFirmRequisites>(oModel);
            EnforceAuthenticated();
            // The result is cleared and the data marked unchanged before any lookup, and every
            // branch below assigns FirmRequisitesInfo afresh.
            query.FirmRequisitesInfo = null;
            query.responseHeader.DataChanged = false;
            if (DemoMode())
            {
				// Demo mode ignores query.FirmId. It takes the firm id from
				// FirmAccountInfoController's cached account info and reads that firm's requisites
				// from the cache only.
				query.FirmRequisitesInfo = GetFirmRequisitesInfoFromCache(FirmAccountInfoController.GetFirmAccountInfoFromCache().FirmId);
            }
            else
            {
	            // ModelCached, judged on the request header, chooses the GetFirmRequisitesInfo
	            // call: the single-argument form when it returns true, and the form with an extra
	            // true argument when it returns false.
	            if (ModelCached(query.requestHeader))
	            {
					query.FirmRequisitesInfo = await GetFirmRequisitesInfo(query.FirmId);
				}
				else
				{
					query.FirmRequisitesInfo = await GetFirmRequisitesInfo(query.FirmId, true);
				}
            }

            DebugDumpModelInfo(query);
            ReplyToUI<EvPutGetFirmRequisites>(query);
        }

		/// <summary>
		/// Returns the FirmRequisites entry stored under FirmId, using a GenericCache opened and
		/// disposed for this one read. SaveFirmRequisitesController writes the same entity type
		/// under the same kind of key.
		/// </summary>
		public static FirmRequisitesInfo GetFirmRequisitesInfoFromCache(int FirmId)
		{
			using (var cache = new GenericCache())
			{
				return cache.GetValue<FirmRequisitesInfo>(GenericEntityType.FirmRequisites, FirmId);
			}
		}

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutGetFirmRequisites>(item.Parameters[0], exception);
        }
    }

    /// <summary>
    /// Сохраняет на сервере информацию о реквизитах фирмы.
    /// </summary>
    public class SaveFirmRequisitesController : ControllerBase, IJobController
    {
        public SaveFirmRequisitesController() { }

        protected override async Task DoWorkAsync(params object[] oModel)
        {
            var query = GetModel<ModelSaveFirmRequisites>(oModel);
            EnforceAuthenticated();
            // A missing requisites object fails before the demo check, so demo mode with an empty
            // model reports ArgumentNullException rather than NotAllowedInDemoException.
            if (query.FirmRequisitesInfo == null) throw new ArgumentNullException();
            if (DemoMode()) throw new NotAllowedInDemoException { ErrorDescription = "Редактирование реквизитов фирмы в демо-режиме не предусмотрено." };
            var dal = new SaveFirmRequisitesDAL();
            // The model is converted to the request contract, and only the phone field is then
            // normalised by SanitizePhoneNumber before sending.
            var request = BasicTypesHelper.ConvertTo<SaveFirmRequisitesRequestContract>(query.FirmRequisitesInfo);
			request.Phone = BasicTypesHelper.SanitizePhoneNumber(request.Phone);

            SaveFirmRequisitesContract answer =
                await dal.GetData(request);

            // The server's returned requisites replace the model's. This returned object, keyed by
            // its own FirmId, is what gets cached and sent to the UI.
            query.FirmRequisitesInfo = answer.FirmRequisitesInfo;
			using (var cache = new GenericCache())
			{
				cache.AddOrUpdateEntry(GenericEntityType.FirmRequisites, query.FirmRequisitesInfo.FirmId, query.FirmRequisitesInfo);
			}
            DebugDumpModelInfo(query);
            ReplyToUI<EvPutSaveFirmRequisites>(query);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutSaveFirmRequisites>(item.Parameters[0], exception);
        }
    }

    /// <summary>
    /// Отсылка списка реквизитов.
    /// </summary>
    public class ShareFirmRequisitesController : ControllerBase, IJobController
    {
        public ShareFirmRequisitesController() { }

        protected override async Task DoWorkAsync(params object[] oModel)
        {
            var query = GetModel<ModelShareFirmRequisites>(oModel);
            EnforceAuthenticated();
            // A zero FirmId, an empty address list or an empty subject all fail as
            // ArgumentNullException, and these checks run before the demo check.
            if ((query.FirmId == 0) || (query.Addresses.IsNullOrEmpty()) || (query.Subject.IsNullOrEmpty())) throw new ArgumentNullException();
            if (DemoMode()) throw new NotAllowedInDemoException { ErrorDescription = "Отправка реквизитов в демо-режиме не предусмотрена." };
            var dal = new ShareFirmRequisitesDAL();
            var request = new ShareFirmRequisitesRequestContract  { FirmId = query.FirmId, Addresses = query.Addresses, Subject = query.Subject };

            // The DAL answer is discarded, so on success the UI receives the query model with no
            // fields filled from the server.
            await dal.GetData(request);
            DebugDumpModelInfo(query);
            ReplyToUI<EvPutShareFirmRequisites>(query);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutShareFirmRequisites>(item.Parameters[0], exception);
        }
    }

}

/*
 * Registers a new account through the service and signs in with the returned tokens. It stores
 * them in Persistents, saves them to SettingsStorage and clears the caches of any earlier account.
 * It then starts background loads of firm and user info without awaiting them, and replies to the
 * UI. The job is built as not cancelable, and demo mode is switched off at its start.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using GALRARIX.DataContracts;
using GALRARIX.BusinessLogics;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.LocalStorage;
using GALRARIX.ServiceFacade;
using EventsAndModels;
namespace GALRARIX.BusinessLogics
{
    public class RegisterAccountController : ControllerBase, IJobController
    {
        public RegisterAccountController()
        { }

        /// <summary>
        /// Sets Cancelable to false on the item the base builds, the only change from the default.
        /// </summary>
        public override JobQueueItem GetWorkItem(params object[] args)
        {
            JobQueueItem item = base.GetWorkItem(args);
            item.Cancelable = false;
            return item;
        }



        protected override async Task DoWorkAsync(object[] oModel)
        {
            var model = GetModel<ModelRegisterAccount>(oModel);

            // Demo mode is turned off before validation, so even a rejected registration leaves it
            // off.
            SqliteConnectionPool.DemoMode = false;

            // All four fields are required; if any is empty, ArgumentException is thrown before
            // any call.
            if (BasicTypesHelper.IsNullOrEmpty(model.UserName) ||
               BasicTypesHelper.IsNullOrEmpty(model.Email) ||
               BasicTypesHelper.IsNullOrEmpty(model.Password) ||
               BasicTypesHelper.IsNullOrEmpty(model.Phone))
            {
                throw new ArgumentException();
            }

            var dal = new RegisterAccountDAL();
            var request = new RegisterAccountRequestContract
            {
                UserName = model.UserName,
                Email = model.Email,
                Password = model.Password.GetMd5String(),
                Phone = model.Phone,
                LegalType = model.LegalType.ToInt(),
                ProfessionalEdition = model.ProfessionalEdition,
                PushToken = Persistents.PushToken
            };
            // The chosen system goes in first. When IsENVD is set, ENVD is added as a second
            // entry, so the list has one or two items.
            request.TaxetionSystem = new List<int>();
            request.TaxetionSystem.Add(model.TaxetionSystem.ToInt());
            if (model.IsENVD)
            {
                request.TaxetionSystem.Add(TaxetionSystem.ENVD.ToInt());
            }
            // The phone is sanitized after the request is built, overwriting the raw value copied
            // above.
            request.Phone = request.Phone.SanitizePhoneNumber();


            var result = await dal.GetData(request);

            Persistents.AccessToken = result.AccessToken;
            // A null ExpirationDate is stored as DateTime.MaxValue rather than left empty.
            Persistents.AccessTokenExpiration = result.ExpirationDate ?? DateTime.MaxValue;
            Persistents.RefreshToken = result.RefreshToken;
            Persistents.FirmId = result.FirmId;
            // Get then Set writes back the whole settings object with three fields changed. The
            // access token itself is kept only in Persistents.
            using(var settingsStorage = new SettingsStorage())
            {
               var settings = settingsStorage.Get();
               settings.RefreshToken = result.RefreshToken;
               settings.FirmId       = result.FirmId;
               settings.LastLoginName = model.Email;
               settingsStorage.Set(settings);
            }

            CacheBase<SettingsStorage>.ClearAllCaches();
            // The chat history of the previous account is dropped, as at sign-in.
            AuthenticateController.ClearChatCaches();
            // The helpdesk user is looked up again for the new account at its first chat job.
            KayakoUsersController.isSet = false;

            model.AccessToken = result.AccessToken;
            // The loads start only when a non-empty token came back. Since they are not awaited,
            // the reply below may reach the UI before they finish.
            if (!Persistents.AccessToken.IsNullOrEmpty())
            {
                Task.Factory.StartNew(() => FirmAccountInfoController.GetFirmAccountInfo(true));
                Task.Factory.StartNew(() => UserInfoController.GetUserInfo(true));
            }
           
            DebugDumpModelInfo(model);
            ReplyToUI<EvPutRegisterAccount>(model);
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            ReplyErrorToUi<EvPutRegisterAccount>(item.Parameters[0], exception);
        }

       


    }
}

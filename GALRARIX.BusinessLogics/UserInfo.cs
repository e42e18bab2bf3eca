namespace GALRARIX.BusinessLogics {
    using System;
    using System.Threading.Tasks;
    using DALs;
    using DataContracts;
    using EventsAndModels;
    using CommonClasses;
    using Cache;
    using ServiceFacade;
    using LoggingFacade = Miretra.Logger.LogManager;


    /// <summary>
    /// Job that returns the current user's profile and rights.
    /// </summary>
    public class UserInfoController : ControllerBase, IJobController {
        public UserInfoController() {}

        protected override async Task DoWorkAsync(object[] oModel)
        {
            // Запрос модели
            ModelUserInfo model = GetModel<ModelUserInfo>(oModel);

            EnforceAuthenticated();

            // Почистить выходной регион модели
            model.UserInfo = null;
            model.UserRights = null;
            model.responseHeader.DataChanged = false;

            if (DemoMode()) {
                var cached = GetUserInfoFromCache();
                if (cached != null) {
                    model.UserInfo = cached.UserInfo;
                    model.UserRights = cached.UserRights;
                    // The demo name is written onto the object the cache returned. UserInfo must
                    // not be null here or this line throws.
                    model.UserInfo.UserName = "Демо-пользователь";
                }
            }
            else {
                // Запрашиваемая модель кеширована?
                if (ModelCached(model.requestHeader)) {
                    // кэш еще не устарел, данные обновлять не нужно, просто отдать данные из кэша
                    UserInfoContract info = await GetUserInfo();
                    if (info != null) {
                        model.UserInfo = info.UserInfo;
                        model.UserRights = info.UserRights;
                    }
                }
                else {
                    // On a forced load the server result is returned and written back to the
                    // cache; if it is null the method returns null and does not fall back to the
                    // cached value.
                    UserInfoContract info = await GetUserInfo(forceLoad: true);
                    if (info != null) {
                        model.UserInfo = info.UserInfo;
                        model.UserRights = info.UserRights;
                    }
                }
            }

            DebugDumpModelInfo(model);
            // Ответить в UI
            ReplyToUI<EvPutUserInfo>(model);
        }
        /// <summary>
        /// Cache first by default. With forceLoad, the server reply replaces the cached value.
        /// </summary>
        public static async Task<UserInfoContract> GetUserInfo(bool forceLoad = false) {
            using (var cache = new GenericCache()) {
                var cached = cache.GetValue<UserInfoContract>(GenericEntityType.User);

                if (forceLoad) {
                    var dal = new UserInfoDAL();
                    UserInfoContract info = await dal.GetData(new UserInfoRequestContract());
                    if (info != null) {
                        // The single profile entry lives under key 0, where the cached reads look.
                        cache.AddOrUpdateEntry(GenericEntityType.User, 0, info);
                        return info;
                    }
                }
                else {
                    return cached;
                }
            }
            return null;
        }
        public static UserInfoContract GetUserInfoFromCache()
        {
            using (var cache = new GenericCache()) {
                return cache.GetValue<UserInfoContract>(GenericEntityType.User);
            }
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item) {
            ReplyErrorToUi<EvPutUserInfo>(item.Parameters[0], exception);
        }
    }


    /// <summary>
    /// Job that returns the company's account details. It follows the same cache and server rules
    /// as UserInfoController.
    /// </summary>
    public class FirmAccountInfoController : ControllerBase, IJobController {
        public FirmAccountInfoController() {}

        protected override async Task DoWorkAsync(object[] oModel)
        {
            // Запрос модели
            ModelFirmAccountInfo model = GetModel<ModelFirmAccountInfo>(oModel);

            EnforceAuthenticated();

            // Почистить выходной регион модели
            model.FirmAccountInfo = null;
            model.responseHeader.DataChanged = false;

            if (DemoMode()) {
                // Demo mode returns only the cached value, which may be null.
                model.FirmAccountInfo = GetFirmAccountInfoFromCache();
            }
            else {
                // Запрашиваемая модель кеширована?
                if (ModelCached(model.requestHeader)) {
                    // кэш еще не устарел, данные обновлять не нужно, просто отдать данные из кэша
                    model.FirmAccountInfo = await GetFirmAccountInfo();
                }
                else {
                    model.FirmAccountInfo = await GetFirmAccountInfo(forceLoad: true);
                }
            }

            DebugDumpModelInfo(model);
            // Ответить в UI
            ReplyToUI<EvPutFirmAccountInfo>(model);
        }
        /// <summary>
        /// The FirmAccountInfo inside the FirmAccountInfoContract is returned and cached. A failed or
        /// null server reply gives null and does not fall back to the cache.
        /// </summary>
        public static async Task<FirmAccountInfo> GetFirmAccountInfo(bool forceLoad = false) {
            using (var cache = new GenericCache()) {
                var cached = cache.GetValue<FirmAccountInfo>(GenericEntityType.TradeFirmInfo);

                if (forceLoad) {
                    var dal = new FirmAccountInfoDAL();
                    FirmAccountInfoContract info = await dal.GetData();
                    if (info != null) {
                        cache.AddOrUpdateEntry(GenericEntityType.TradeFirmInfo, 0, info.FirmAccountInfo);
                        return info.FirmAccountInfo;
                    }
                }
                else {
                    return cached;
                }
            }
            return null;
        }
        public static FirmAccountInfo GetFirmAccountInfoFromCache()
        {
            using (var cache = new GenericCache()) {
                return cache.GetValue<FirmAccountInfo>(GenericEntityType.TradeFirmInfo);
            }
        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item) {
            ReplyErrorToUi<EvPutFirmAccountInfo>(item.Parameters[0], exception);
        }
    }
}

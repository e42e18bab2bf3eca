/*
 * Runs the init job the UI sends at startup and replies to it with the session and data state. It
 * checks the cached banks and measure units dictionaries against the hashes the UI sent and queues
 * unstarted refresh tasks for stale ones. It then restores or sets the access token and may fetch
 * and store the server configuration. Finally it starts and awaits the queued tasks and reports
 * whether the user is signed in and whether the data was current. The static InitializationTasks
 * list links these steps: CheckDataIsActual fills it, and DoWorkAsync empties it after a run while
 * ErrorHandler empties it after a failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using EventsAndModels;
using GALRARIX.DALs;
using GALRARIX.ServiceFacade;
using GALRARIX.Cache;
using GALRARIX.LocalStorage;

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Besides the init job, its public static Load/Update methods fetch single dictionaries; they
    /// are static, so they can run without a controller instance.
    /// </summary>
    public class InitController : ControllerBase, IJobController
    {
        public InitController()
        {
        }

        private void SystemInit()
        {
        }

        static bool _initialized = false;

        /// <summary>
        /// Shared by every instance and every init run; it holds tasks built with new Task(...),
        /// which stay unstarted until Start() is called, so awaiting them without starting them
        /// would never finish.
        /// </summary>
        public static List<Task> InitializationTasks = new List<Task>(); 

        #region IJobController

        /// <summary>
        /// Builds the queue item through the base class, then clears its Cancelable flag for init
        /// jobs.
        /// </summary>
        public override JobQueueItem GetWorkItem(params object[] args)
        {
            JobQueueItem item = base.GetWorkItem(args);

            item.Cancelable = false;

            return item;
        }
        
        /// <summary>
        /// oModel[0] must be the ModelInit the UI sent; its PushToken, Token and DictionaryHashes
        /// are read here, and its two result flags are filled in before it is sent back.
        /// </summary>
        protected override async Task DoWorkAsync(object[] oModel)
        {
            var param = (ModelInit)oModel[0];
            // The push token the UI sends is the one login, registration and token refresh pass on.
            Persistents.PushToken = param.PushToken;
            // The configuration request and the stored configuration below receive this contract,
            // so neither gets a null hashes object.
            var dictionaryHashes = param.DictionaryHashes ?? new DictionaryHashesContract();

            // This only reads the local caches and queues cold refresh tasks. It runs before
            // authorization because nothing here calls the server. True means both are current.
            var dataIsActual = CheckDataIsActual(dictionaryHashes);

            if (!GALRARIX.CommonClasses.ApplicationContext.IsAuthorized())
            {
                // A token supplied by the UI is used as it is; only when it is absent does the
                // stored token get refreshed.
                if (param.Token == null)
                {
                    // The stored token holds the refresh token of the last sign-in, which is
                    // exchanged for a fresh access token. With none stored the user signs in.
                    // The storage is disposed at once: each undisposed one keeps a pooled connection.
                    AccessTokenContract cachedToken;
                    using (var settingsStorage = new SettingsStorage())
                        cachedToken = settingsStorage.Get<AccessTokenContract>(EntitiesCommonNames.AccessToken);

                    // The cached token is placed on the context before the refresh call.
                    // Exceptions other than ServerErrorException leave DoWorkAsync.
                    if (cachedToken != null)
                    {
                        GALRARIX.CommonClasses.ApplicationContext.SetAccessTokenContract(cachedToken);
                        try
                        {
                            var refreshed = await AuthHelper.RefreshTokenAsync(cachedToken.RefreshToken, Persistents.PushToken, WebServiceClient.GetHeaders());

                            // The exchange issues a new refresh token, which the next start uses.
                            using (var settingsStorage = new SettingsStorage())
                            {
                                // The whole settings object is read and written back with only
                                // RefreshToken replaced, so its other fields are kept.
                                var settings = settingsStorage.Get();
                                settings.RefreshToken = refreshed.RefreshToken;
                                settingsStorage.Set(settings);
                            }
                        }
                        catch (ServerErrorException)
                        {
                            // The server refused the stored token: the session stays signed out.
                        }
                    }
                }
                else
                    GALRARIX.CommonClasses.ApplicationContext.SetAccessTokenContract(param.Token);
            }

            bool mechantIsSet = CommonClasses.ApplicationContext.MerchantId.HasValue;

            // Configuration is considered only when no merchant is set or both dictionaries were
            // current. Example: merchant set and banks hash stale gives dataIsActual false, so
            // this block is skipped and only the refresh tasks run.
            if (!mechantIsSet||dataIsActual)
            {
                var dal = new ConfigurationDAL();

                // With a merchant set, the request goes out only for a positive connection type
                // that is not File. With connection type 0 nothing is fetched, even when the data
                // is current.
                if (!mechantIsSet || (CommonClasses.ApplicationContext.ConnectionType > 0 && CommonClasses.ApplicationContext.ConnectionType != (int)CommonClasses.ConnectionType.File))
                {
                    // Settlement accounts are asked for only while no firm id is known; WithUser
                    // follows whether a user id is known.
                    var configRequest = new ConfigurationRequestContract()
                    {
                        DictionaryHashes = dictionaryHashes,
                        NeedSettlementAccounts = !CommonClasses.ApplicationContext.FirmId.HasValue,
                        NeedKnowledgeBase = false,
                        WithUser = CommonClasses.ApplicationContext.UserId.HasValue
                    };

                    // The fetched configuration is stored through the same DAL right away; an
                    // exception from either call ends the job.
                    var configuration = await dal.GetLastConfiguration(configRequest);
                    
                    dal.StoreConfiguration(configuration);
                }
            }

            {
                ConfigurationContract localConfig = null;

                // The queued tasks are cold, so each one is started here before being awaited,
                // whichever branch ran above; the list is then emptied so none starts twice.
                if (InitializationTasks.Count > 0)
                {
                    foreach(var task in InitializationTasks)
                    {
                        task.Start();
                    }

                    // Each Update method catches its own exceptions, so these tasks normally
                    // complete even when a download fails.
                    await Task.WhenAll(InitializationTasks);
                    InitializationTasks.Clear();
                    
                    // Runs only when refresh tasks ran: the stored configuration is reloaded
                    // without directories, stamped with the UI's hashes and stored again.
                    localConfig = new ConfigurationDAL().GetStoredConfigurationWithoutDirecories().AllDictionaries;
                    localConfig.DictionaryHashes = dictionaryHashes;

                    new ConfigurationDAL().StoreConfiguration(localConfig);
                }
            }

            // Storing the configuration resets the helpdesk settings, so the next chat job sets the
            // helpdesk user again.
            KayakoUsersController.isSet = false;
            param.IsUserAuthenticated = GALRARIX.CommonClasses.ApplicationContext.IsAuthorized();
            // This is the state before the refresh, so false means this init refreshed at least
            // one dictionary.
            param.IsDataActual = dataIsActual;
            // Every other request is refused until an init has succeeded.
            QueueController.Instance.Initialized();
            ReplyToUI<EvPutInit>(param, EntitiesCommonNames.Ok, true);

        }

        protected override void ErrorHandler(Exception exception, JobQueueItem item)
        {
            // The first job parameter is the ModelInit the UI sent, and the error reply is
            // addressed through it.
            // Refresh tasks queued by a failed init are dropped unstarted, so that nothing (demo
            // sign-in) waits on them; the next init checks the dictionaries again.
            InitializationTasks.Clear();
            // The error reply goes out after the queue has been cleared.
            ReplyErrorToUi<EvPutInit>(item.Parameters[0], exception);
        }

        #endregion IJobController

        /// <summary>
        /// Checks each dictionary on its own; a stale one adds a cold task and makes the result
        /// false. Example: banks current and measure units hash mismatched gives one queued task
        /// and false. The lambdas capture the hash strings, so the later update records the hash
        /// the UI sent.
        /// </summary>
        private bool CheckDataIsActual(DictionaryHashesContract dictionaryHashes)
        {
            var banksHash = dictionaryHashes?.BanksHash;
            var measureUnitsHash = dictionaryHashes?.MeasureUnitsHash;

            var result = true;

            if (!IsBanksDictionaryDataActual(banksHash))
            {
                result = false;
                // The task blocks its thread on Wait() until the async update ends; this keeps
                // Task.WhenAll waiting for the whole download.
                InitializationTasks.Add(new Task(() =>
                {
                    UpdateBanksDictionary(banksHash).Wait();
                }));
            }


            if (!IsMesuareUnitsDictionaryDataActual(measureUnitsHash))
            {
                result = false;
                InitializationTasks.Add(new Task(() =>
                {
                    UpdateMesuareUnitsDictionary(measureUnitsHash).Wait();
                }));
            }

            return result;
        }

        /// <summary>
        /// True only when a hash is given, the stored hash equals it, and cache entry 1 holds at
        /// least one bank. A null hash always gives false, so it always triggers a refresh.
        /// Example: stored and given hash match but the cache is empty, which gives false.
        /// </summary>
        public bool IsBanksDictionaryDataActual(string hash)
        {
            if (hash != null)
            {
                HashInfo currentHash;
                using (var cache = new HashesCache())
                {
                    currentHash = cache.Get(GenericEntityType.BanksDictionary);
                }

                if (currentHash != null && currentHash.Hash == hash)
                {
                    using (var cache = new GenericCache())
                    {
                        var banks = cache.GetValue<BanksContract>(GenericEntityType.BanksDictionary, 1);
                        if (banks != null && banks.Items != null && banks.Items.Count > 0)
                        {
                            System.Console.WriteLine("Banks dictionary is up to date");

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Never throws: failures are only written to the console. The hash is recorded only after
        /// a non-empty download with a non-null hash; otherwise the old hash stays, and the next
        /// check compares against it again.
        /// </summary>
        public async static Task UpdateBanksDictionary(string hash)
        {
            try
            {
                System.Console.WriteLine("Updating banks dictionary");
                var banks = await LoadBanksDictionary();

                if (banks != null)
                {
                    if (banks.Items != null && banks.Items.Count > 0)
                    {
                        if (hash != null)
                        {
                            using (var cache = new HashesCache())
                            {
                                cache.Add(GenericEntityType.BanksDictionary, 
                                    new HashInfo { 
                                        Hash = hash, 
                                        TotalItems = banks.Items.Count
                                    }
                                );
                            }
                        }
                    }
                    // Printed for an empty list too; in that case neither cache was changed.
                    System.Console.WriteLine("Updating banks dictionary complete");
                }
                else
                {
                    System.Console.WriteLine("Updating banks dictionary failed");
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Updating banks dictionary exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the banks dictionary (signed with the device id); when it has items it replaces
        /// the cached one. Server errors are thrown to the caller.
        /// </summary>
        public async static Task<BanksContract> LoadBanksDictionary()
        {
            var banksDal = new BanksDAL();

            var banksRequest = new BanksRequestContract();
            // The signature is the MD5 of a fixed prefix followed by the device's unique id; the
            // measure units requests build it the same way.
            banksRequest.Signature = MD5.GetMd5String("SIGNATURE_SECRET_PLACEHOLDER" + SettingsStorage.GetDeviceUniqueId());
            
            var banks = await banksDal.GetData(banksRequest);

            if (banks != null && banks.Items != null && banks.Items.Count > 0)
            {
                using (var cache = new GenericCache())
                {
                    // Every entry of this type is deleted before entry 1 is written, so the cache
                    // holds one banks record at most.
                    cache.DeleteForType(GenericEntityType.BanksDictionary);
                    cache.AddOrUpdateEntry<BanksContract>(GenericEntityType.BanksDictionary, 1, banks);
                }
            }
            // A null or empty result is returned as is and the cache keeps its previous content.
            return banks;
        }

        /// <summary>
        /// Same rule as the banks check: true only for a non-null, matching hash and a non-empty
        /// cached entry 1.
        /// </summary>
        public static bool IsMesuareUnitsDictionaryDataActual(string hash)
        {
            if (hash != null)
            {
                HashInfo currentHash;
                using (var cache = new HashesCache())
                {
                    currentHash = cache.Get(GenericEntityType.MesuareUnitsDictionary);
                }

                if (currentHash != null && currentHash.Hash == hash)
                {
                    using (var cache = new GenericCache())
                    {
                        var units = cache.GetValue<MeasureUnitsContract>(GenericEntityType.MesuareUnitsDictionary, 1);
                        
                        if (units != null && units.Items != null && units.Items.Count > 0)
                        {
                            System.Console.WriteLine("Measure units dictionary is up to date");

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same flow as the banks update: it never throws and records the hash only after a
        /// non-empty download.
        /// </summary>
        public async static Task UpdateMesuareUnitsDictionary(string hash)
        {
            try
            {
                System.Console.WriteLine("Updating measure units dictionary");
                var mesuareUnits = await LoadMesuareUnitsDictionary();

                if (mesuareUnits != null)
                {
                    if (mesuareUnits.Items != null && mesuareUnits.Items.Count > 0)
                    {
                        if (hash != null)
                        {
                            using (var cache = new HashesCache())
                            {
                                cache.Add(GenericEntityType.MesuareUnitsDictionary, 
                                    new HashInfo { 
                                        Hash = hash, 
                                        TotalItems = mesuareUnits.Items.Count
                                    }
                                );
                            }
                        }
                    }
                    System.Console.WriteLine("Updating measure units dictionary complete");
                }
                else
                {
                    System.Console.WriteLine("Updating measure units dictionary failed");
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Updating measure units dictionary exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the measure units dictionary (signed with the device id); when it has items it
        /// replaces the cached one. Server errors are thrown to the caller.
        /// </summary>
        public async static Task<MeasureUnitsContract> LoadMesuareUnitsDictionary()
        {
            var dal = new MeasureUnitsDAL();

            var request = new MeasureUnitsRequestContract();
            request.Signature = MD5.GetMd5String("SIGNATURE_SECRET_PLACEHOLDER" + SettingsStorage.GetDeviceUniqueId());
            
            var mesuareUnits = await dal.GetMesuareUnitsDictionary(request);

            if (mesuareUnits != null && mesuareUnits.Items != null && mesuareUnits.Items.Count > 0)
            {
                using (var cache = new GenericCache())
                {
                    // Old entries of the type are removed first, so only the new record 1 remains.
                    cache.DeleteForType(GenericEntityType.MesuareUnitsDictionary);
                    cache.AddOrUpdateEntry<MeasureUnitsContract>(GenericEntityType.MesuareUnitsDictionary, 1, mesuareUnits);
                }
            }
            return mesuareUnits;
        }

        /// <summary>
        /// With a hash, a match with a non-empty cached list returns early. Without one, the list
        /// is always downloaded and no hash is recorded. Unlike the two dictionaries, this list is
        /// stored item by item.
        /// </summary>
        public async static Task UpdateUserMeasureUnits(string hash = null)
        {
            try
            {
                if (hash != null)
                {
                    HashInfo currentHash;
                    using (var cache = new HashesCache())
                    {
                        currentHash = cache.Get(GenericEntityType.UserMesuareUnitsDictionary);
                    }

                    if (currentHash != null && currentHash.Hash == hash)
                    {
                        using (var cache = new GenericCache())
                        {
                            var units = cache.GetList<MeasureUnitInfo>(GenericEntityType.UserMesuareUnitsDictionary,0);
                            if (units != null && units.Count > 0)
                            {
                                System.Console.WriteLine("User measure units is up to date");
                                return;
                            }
                        }
                    }
                }

                System.Console.WriteLine("Updating user measure units");
                var dal = new MeasureUnitsDAL();

                var request = new MeasureUnitsRequestContract();
                request.Signature = MD5.GetMd5String("SIGNATURE_SECRET_PLACEHOLDER" + SettingsStorage.GetDeviceUniqueId());

                var unitsListData = await dal.GetUserMesuareUnits(request);

                if (unitsListData != null)
                {
                    if (unitsListData.Items != null && unitsListData.Items.Count > 0)
                    {
                        // Items get ids in arrival order starting at 1; three units are stored as
                        // 1, 2 and 3.
                        var list = new List<DataWithId<MeasureUnitInfo>>();
                        int i = 1;
                        foreach (var item in unitsListData.Items)
                        {
                            list.Add(new DataWithId<MeasureUnitInfo>()
                            {
                                Data = item,
                                Id = i++
                            });
                        }

                        using (var cache = new GenericCache())
                        {
                            // The old list is deleted before the new one is added, so items from a
                            // longer earlier list do not remain.
                            cache.DeleteForType(GenericEntityType.UserMesuareUnitsDictionary);
                            cache.AddList(GenericEntityType.UserMesuareUnitsDictionary, list);
                        }

                        if (hash != null)
                        {
                            using (var cache = new HashesCache())
                            {
                                // TotalItems records how many units were stored under this hash.
                                cache.Add(GenericEntityType.UserMesuareUnitsDictionary, new HashInfo { Hash = hash, TotalItems = unitsListData.Items.Count });
                            }
                        }
                    }
                    System.Console.WriteLine("Updating user measure units complete");
                }
                else
                {
                    System.Console.WriteLine("Updating user measure units failed");
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Updating user measure units exception: " + ex.Message);
            }
        }

    }
}

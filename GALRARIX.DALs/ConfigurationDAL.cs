using GALRARIX.CommonClasses;
using GALRARIX.ServiceFacade;
using GALRARIX.LocalStorage;
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class ConfigurationDAL : GeneralDAL, IGeneralDAL
    {
     
        public async Task<DataContracts.ConfigurationContract> GetLastConfiguration(DataContracts.ConfigurationRequestContract req)
        {
            // The reply passes through ThrowIfServerError, so a server-reported error becomes an
            // exception here.
            return ThrowIfServerError(await this.client.GetConfig(req).ConfigureAwait(false));
        }

        /// <summary>
        /// Keeps the configuration for the rest of the session, its paging for the list controllers
        /// and its paging and version values in the settings; its chat settings (the helpdesk
        /// address and keys) replace those in KayakoSettingsStorage, where the helpdesk jobs read
        /// them.
        /// </summary>
        public void StoreConfiguration(DataContracts.ConfigurationContract configuration)
        {
            storedConfiguration = configuration;
            Persistents.ItemsOnPage = configuration.ItemsOnPage;
            using (var settings = new SettingsStorage())
            {
                // The settings reply (GetSettings) is read from these columns.
                var entity = settings.Get();
                entity.ConfigDate = configuration.ConfigDate;
                entity.APIVersion = configuration.APIVersion;
                entity.ItemsOnPage = configuration.ItemsOnPage;
                entity.MaxPagesLoad = configuration.ItemsOnPage > 0 ? configuration.MaxItemsLoad / configuration.ItemsOnPage : 0;
                entity.RefreshTokenExpiration = configuration.RefreshTokenExpiration;
                settings.Set(entity);
            }
            if (configuration.ChatConfig != null)
                using (var storage = new KayakoSettingsStorage())
                    storage.Set(configuration.ChatConfig);
        }

        public StoredConfiguration GetStoredConfigurationWithoutDirecories()
        {
            return new StoredConfiguration { AllDictionaries = storedConfiguration };
        }

        private static DataContracts.ConfigurationContract storedConfiguration;
    }

    /// <summary>
    /// The configuration last stored by StoreConfiguration (null before the first one).
    /// </summary>
    public class StoredConfiguration
    {
        public DataContracts.ConfigurationContract AllDictionaries { get; set; }
    }
}

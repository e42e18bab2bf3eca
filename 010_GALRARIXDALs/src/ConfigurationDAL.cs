using GALRARIX.ServiceFacade;
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class ConfigurationDAL : GeneralDAL, IGeneralDAL
    {
     
        public async Task<DataContracts.ConfigurationContract> GetData(DataContracts.ConfigurationRequestContract req)
        {
            // The reply passes through ThrowIfServerError, so a server-reported error becomes an
            // exception here.
            return ThrowIfServerError(await this.client.GetConfig(req).ConfigureAwait(false));
        }
    }
}

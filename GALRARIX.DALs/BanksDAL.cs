/*
 * Requests the banks dictionary from the shared service client and returns the reply after passing
 * it through ThrowIfServerError.
 */
using GALRARIX.ServiceFacade;
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class BanksDAL : GeneralDAL, IGeneralDAL
    {
     
        public async Task<DataContracts.BanksContract> GetData(DataContracts.BanksRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetBanksDictionary(req).ConfigureAwait(false));
        }
    }
}

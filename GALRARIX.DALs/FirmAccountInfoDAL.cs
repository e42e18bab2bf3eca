using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class FirmAccountInfoDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches the account info of the signed-in firm; the request carries nothing but the token.
        /// </summary>
        public async Task<DataContracts.FirmAccountInfoContract> GetData()
        {
            return ThrowIfServerError(await this.client.GetFirmAccountInfo(new DataContracts.FirmAccountInfoRequestContract()).ConfigureAwait(false));
        }
    }
}

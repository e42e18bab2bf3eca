/*
 * A thin data-access wrapper: it passes the request to the shared client and returns the reply
 * only when it carries no server error.
 */
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetFirmRequisitesDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches the requisites of a firm.
        /// </summary>
        public async Task<DataContracts.GetFirmRequisitesContract> GetData(DataContracts.GetFirmRequisitesRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetFirmRequisites(req).ConfigureAwait(false));
        }
    }
}

using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class ShareFirmRequisitesDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Asks the server to mail the firm requisites to the given addresses.
        /// </summary>
        public async Task<DataContracts.ShareFirmRequisitesContract> GetData(DataContracts.ShareFirmRequisitesRequestContract req)
        {
            return ThrowIfServerError(await this.client.ShareFirmRequisites(req).ConfigureAwait(false));
        }
    }
}

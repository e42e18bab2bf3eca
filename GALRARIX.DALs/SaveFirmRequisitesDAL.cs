using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SaveFirmRequisitesDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Saves the firm requisites; the reply carries them as stored.
        /// </summary>
        public async Task<DataContracts.SaveFirmRequisitesContract> GetData(DataContracts.SaveFirmRequisitesRequestContract req)
        {
            return ThrowIfServerError(await this.client.SaveFirmRequisites(req).ConfigureAwait(false));
        }
    }
}

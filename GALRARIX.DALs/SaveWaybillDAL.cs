using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SaveWaybillDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Saves a waybill (a new one when its Id is 0); the reply carries the server id.
        /// </summary>
        public async Task<DataContracts.SaveWaybillContract> GetData(DataContracts.SaveWaybillRequestContract req)
        {
            return ThrowIfServerError(await this.client.SaveWaybill(req).ConfigureAwait(false));
        }
    }
}

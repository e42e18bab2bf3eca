using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SaveBillDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Saves a bill (a new one when its Id is 0); the reply carries the server id.
        /// </summary>
        public async Task<DataContracts.SaveBillContract> GetData(DataContracts.SaveBillRequestContract req)
        {
            return ThrowIfServerError(await this.client.SaveBill(req).ConfigureAwait(false));
        }
    }
}

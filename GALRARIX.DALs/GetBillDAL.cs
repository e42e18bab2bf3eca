using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetBillDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches a single bill with its items.
        /// </summary>
        public async Task<DataContracts.GetBillContract> GetData(DataContracts.GetBillRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetBill(req).ConfigureAwait(false));
        }
    }
}

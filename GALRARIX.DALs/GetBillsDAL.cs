using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetBillsDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches one page of the bill list; a server error throws instead of returning.
        /// </summary>
        public async Task<DataContracts.GetBillsContract> GetData(DataContracts.GetBillsRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetBills(req).ConfigureAwait(false));
        }
    }
}

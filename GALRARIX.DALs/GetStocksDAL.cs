using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetStocksDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches one page of the stock list.
        /// </summary>
        public async Task<DataContracts.GetStocksContract> GetData(DataContracts.GetStocksRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetStocks(req).ConfigureAwait(false));
        }
    }
}

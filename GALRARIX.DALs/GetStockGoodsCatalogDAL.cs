using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetStockGoodsCatalogDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches one page of the stock goods catalog.
        /// </summary>
        public async Task<DataContracts.GetStockGoodsCatalogContract> GetData(DataContracts.GetStockGoodsCatalogRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetStockGoodsCatalog(req).ConfigureAwait(false));
        }
    }
}

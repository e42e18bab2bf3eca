using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetGoodsAndServiceCatalogDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches one page of the goods or services catalog (by Type).
        /// </summary>
        public async Task<DataContracts.GetGoodsAndServiceCatalogContract> GetData(DataContracts.GetGoodsAndServiceCatalogRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetGoodsAndServiceCatalog(req).ConfigureAwait(false));
        }
    }
}

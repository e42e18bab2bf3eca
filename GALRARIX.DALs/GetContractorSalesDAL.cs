using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetContractorSalesDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches the sales totals of one contractor for a period.
        /// </summary>
        public async Task<DataContracts.GetContractorSalesContract> GetData(DataContracts.GetContractorSalesRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetContractorSales(req).ConfigureAwait(false));
        }
    }
}

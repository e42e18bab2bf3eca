using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetSettlementAccountOperationsDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches one page of the operations of a settlement account.
        /// </summary>
        public async Task<DataContracts.GetSettlementAccountOperationsContract> GetData(DataContracts.GetSettlementAccountOperationsRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetSettlementAccountOperations(req).ConfigureAwait(false));
        }
    }
}

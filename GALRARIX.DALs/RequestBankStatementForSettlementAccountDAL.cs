using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class RequestBankStatementForSettlementAccountDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Asks the bank for a fresh statement of a settlement account.
        /// </summary>
        public async Task<DataContracts.RequestBankStatementForSettlementAccountContract> GetData(DataContracts.RequestBankStatementForSettlementAccountRequestContract req)
        {
            return ThrowIfServerError(await this.client.RequestBankStatementForSettlementAccount(req).ConfigureAwait(false));
        }
    }
}

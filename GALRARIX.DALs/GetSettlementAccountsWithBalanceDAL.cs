/*
 * A thin data-access wrapper that passes the request to the shared client and hands back the reply
 * unless it reports a server error.
 */
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetSettlementAccountsWithBalanceDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches the settlement accounts together with their balances.
        /// </summary>
        public async Task<DataContracts.GetSettlementAccountsWithBalanceContract> GetData(DataContracts.GetSettlementAccountsWithBalanceRequestContract req)
        {
            // ConfigureAwait(false) keeps the continuation off the caller's context, and nothing
            // after the await needs it.
            return ThrowIfServerError(await this.client.GetSettlementAccountsWithBalance(req).ConfigureAwait(false));
        }
    }
}

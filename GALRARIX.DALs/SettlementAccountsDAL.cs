/*
 * Requests the settlement accounts from the service client and returns the reply after
 * ThrowIfServerError; the class does nothing else.
 */
using System;
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SettlementAccountsDAL : GeneralDAL, IGeneralDAL
    {
        public async Task<DataContracts.GetSettlementAccountsContract> GetData(DataContracts.GetSettlementAccountsRequestContract req)
        {

             return ThrowIfServerError(await this.client.GetSettlementAccounts(req).ConfigureAwait(false));
        }




    }
}

/*
 * Requests all bank statements for the given request from the service client and returns the reply
 * through ThrowIfServerError.
 */
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetAllBankStatementsDAL : GeneralDAL, IGeneralDAL
    {
        public async Task<DataContracts.GetAllBankStatementContract> GetData(DataContracts.GetAllBankStatementRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetAllBankStatements(req).ConfigureAwait(false));
        }
    }
}

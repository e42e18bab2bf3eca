using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetStatementsDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches one page of the statement (act) list.
        /// </summary>
        public async Task<DataContracts.GetStatementsContract> GetData(DataContracts.GetStatementsRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetStatements(req).ConfigureAwait(false));
        }
    }
}

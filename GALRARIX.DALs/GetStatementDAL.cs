using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetStatementDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches a single statement (act) with its items.
        /// </summary>
        public async Task<DataContracts.GetStatementContract> GetData(DataContracts.GetStatementRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetStatement(req).ConfigureAwait(false));
        }
    }
}

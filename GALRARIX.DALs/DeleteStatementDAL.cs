using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class DeleteStatementDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// A failed delete raises an exception, so a returned contract means the statement is gone.
        /// </summary>
        public async Task<DataContracts.DeleteStatementContract> GetData(DataContracts.DeleteStatementRequestContract req)
        {
            return ThrowIfServerError(await this.client.DeleteStatement(req).ConfigureAwait(false));
        }
    }
}

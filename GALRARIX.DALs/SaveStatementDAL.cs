using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SaveStatementDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Saves a statement (a new one when its Id is 0); the reply carries the server id.
        /// </summary>
        public async Task<DataContracts.SaveStatementContract> GetData(DataContracts.SaveStatementRequestContract req)
        {
            return ThrowIfServerError(await this.client.SaveStatement(req).ConfigureAwait(false));
        }
    }
}

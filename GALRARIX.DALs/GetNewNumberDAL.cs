using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetNewNumberDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Asks the server for the next free number of a new document of the requested type.
        /// </summary>
        public async Task<DataContracts.GetNewNumberContract> GetData(DataContracts.GetNewNumberRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetNewNumber(req).ConfigureAwait(false));
        }
    }
}

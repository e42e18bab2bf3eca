using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SendDocByEmailDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Asks the server to mail a document to the given addresses.
        /// </summary>
        public async Task<DataContracts.SendDocByEmailContract> GetData(DataContracts.SendDocByEmailRequestContract req)
        {
            return ThrowIfServerError(await this.client.SendDocByEmail(req).ConfigureAwait(false));
        }
    }
}

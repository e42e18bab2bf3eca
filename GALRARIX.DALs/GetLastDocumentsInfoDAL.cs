using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetLastDocumentsInfoDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches the counts and the latest bills, statements and waybills.
        /// </summary>
        public async Task<DataContracts.GetLastDocumentsInfoContract> GetData(DataContracts.GetLastDocumentsInfoRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetLastDocumentsInfo(req).ConfigureAwait(false));
        }
    }
}

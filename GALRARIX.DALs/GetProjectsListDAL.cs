using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetProjectsListDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches one page of the project list.
        /// </summary>
        public async Task<DataContracts.GetProjectsListContract> GetData(DataContracts.GetProjectsListRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetProjectsList(req).ConfigureAwait(false));
        }
    }
}

using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetPostIndexDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Looks up the post index of a street and house.
        /// </summary>
        public async Task<DataContracts.GetPostIndexContract> GetData(DataContracts.GetPostIndexRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetPostIndex(req).ConfigureAwait(false));
        }
    }
}

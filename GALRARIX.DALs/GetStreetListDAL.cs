using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetStreetListDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Looks up the streets of one city in the address directory.
        /// </summary>
        public async Task<DataContracts.GetStreetListContract> GetData(DataContracts.GetStreetListRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetStreetList(req).ConfigureAwait(false));
        }
    }
}

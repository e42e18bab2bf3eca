using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetCityListDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Looks up cities in the address directory by name.
        /// </summary>
        public async Task<DataContracts.GetCityListContract> GetData(DataContracts.GetCityListRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetCityList(req).ConfigureAwait(false));
        }
    }
}

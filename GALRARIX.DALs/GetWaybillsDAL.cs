using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetWaybillsDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches one page of the waybill list.
        /// </summary>
        public async Task<DataContracts.GetWaybillsContract> GetData(DataContracts.GetWaybillsRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetWaybills(req).ConfigureAwait(false));
        }
    }
}

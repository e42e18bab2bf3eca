using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class GetWaybillDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Fetches a single waybill with its items.
        /// </summary>
        public async Task<DataContracts.GetWaybillContract> GetData(DataContracts.GetWaybillRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetWaybill(req).ConfigureAwait(false));
        }
    }
}

using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class DeleteWaybillDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// A failed delete raises an exception, so a returned contract means the waybill is gone.
        /// </summary>
        public async Task<DataContracts.DeleteWaybillContract> GetData(DataContracts.DeleteWaybillRequestContract req)
        {
            return ThrowIfServerError(await this.client.DeleteWaybill(req).ConfigureAwait(false));
        }
    }
}

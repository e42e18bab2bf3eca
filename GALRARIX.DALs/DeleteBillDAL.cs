using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class DeleteBillDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// A failed delete raises an exception, so a returned contract means the bill is gone.
        /// </summary>
        public async Task<DataContracts.DeleteBillContract> GetData(DataContracts.DeleteBillRequestContract req)
        {
            return ThrowIfServerError(await this.client.DeleteBill(req).ConfigureAwait(false));
        }
    }
}

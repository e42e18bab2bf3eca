using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SetBillStatusDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Sets the payment status of a bill.
        /// </summary>
        public async Task<DataContracts.SetBillStatusContract> GetData(DataContracts.SetBillStatusRequestContract req)
        {
            return ThrowIfServerError(await this.client.SetBillStatus(req).ConfigureAwait(false));
        }
    }
}

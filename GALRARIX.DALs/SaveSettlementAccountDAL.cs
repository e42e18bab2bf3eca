using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SaveSettlementAccountDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Saves a settlement account (a new one when its Id is 0); the reply carries the server id.
        /// </summary>
        public async Task<DataContracts.SaveSettlementAccountContract> GetData(DataContracts.SaveSettlementAccountRequestContract req)
        {
            return ThrowIfServerError(await this.client.SaveSettlementAccount(req).ConfigureAwait(false));
        }
    }
}

/*
 * Requests the contractor list from the service client and passes the reply through
 * ThrowIfServerError before returning it.
 */
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class ContractorsDAL : GeneralDAL, IGeneralDAL
    {
        public async Task<DataContracts.ContractorsContract> GetData(DataContracts.ContractorsRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetContractorList(req).ConfigureAwait(false));
        }
    }

   
}

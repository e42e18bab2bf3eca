/*
 * Holds three thin wrappers over the service client, for saving, fetching and deleting a
 * contractor; each GetData awaits its call with ConfigureAwait(false) and returns the reply after
 * ThrowIfServerError.
 */
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class SaveContractorDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// GetData here calls SaveContractor, so the write happens through this method.
        /// </summary>
        public async Task<DataContracts.SaveContractorContract> GetData(DataContracts.SaveContractorRequestContract req)
        {
            return ThrowIfServerError(await this.client.SaveContractor(req).ConfigureAwait(false));
        }



    }

    public class GetContractorDAL : GeneralDAL, IGeneralDAL
    {
        public async Task<DataContracts.GetContractorContract> GetData(DataContracts.GetContractorRequestContract req)
        {
            return ThrowIfServerError(await this.client.GetContractor(req).ConfigureAwait(false));
        }
    }

    public class DeleteContractorDAL : GeneralDAL, IGeneralDAL
    {
        public async Task<DataContracts.DeleteContractorContract> GetData(DataContracts.DeleteContractorRequestContract req)
        {
            return ThrowIfServerError(await this.client.DeleteContractor(req).ConfigureAwait(false));
        }
    }
}

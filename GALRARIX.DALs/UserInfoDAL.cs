/*
 * Fetches user info from the service client and returns it through ThrowIfServerError.
 */
using System;
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class UserInfoDAL : GeneralDAL, IGeneralDAL
    {
        public async Task<DataContracts.UserInfoContract> GetData(DataContracts.UserInfoRequestContract req = null)
        {

             // A null request is replaced by a new default one, so GetData() can be called without
             // arguments.
             return ThrowIfServerError(await this.client.GetUserInfo(req ?? new DataContracts.UserInfoRequestContract()).ConfigureAwait(false));
        }
    }
}

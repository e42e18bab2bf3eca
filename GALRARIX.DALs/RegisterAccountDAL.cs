using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class RegisterAccountDAL : GeneralDAL, IGeneralDAL
    {
        /// <summary>
        /// Registers a new account; the reply carries its first access and refresh tokens.
        /// </summary>
        public async Task<DataContracts.RegisterAccountContract> GetData(DataContracts.RegisterAccountRequestContract req)
        {
            return ThrowIfServerError(await this.client.RegisterAccount(req).ConfigureAwait(false));
        }
    }
}

/*
 * Deletes a settlement account through the inherited service client and returns the reply only if
 * its error code is Ok.
 */
using System.Threading.Tasks;

using GALRARIX.DataContracts;

namespace GALRARIX.DALs
{
	public class DeleteSettlementAccountDAL : GeneralDAL, IGeneralDAL
	{
		public async Task<DeleteSettlementAccountContract> GetData(DeleteSettlementAccountRequestContract req)
		{
			return ThrowIfServerError(await client.DeleteSettlementAccount(req));
		}
	}
}

/*
 * Wraps two service client calls, GetMesuareUnitsDictionary and GetUserMesuareUnits, which take
 * the same request type and return the same contract type; each reply passes through
 * ThrowIfServerError before it is returned.
 */
using System;
using System.Threading.Tasks;

namespace GALRARIX.DALs
{
    public class MeasureUnitsDAL : GeneralDAL, IGeneralDAL
    {
        public async Task<DataContracts.MeasureUnitsContract> GetMesuareUnitsDictionary(DataContracts.MeasureUnitsRequestContract req)
        {

             return ThrowIfServerError(await this.client.GetMesuareUnitsDictionary(req).ConfigureAwait(false));
        }

        public  async Task<DataContracts.MeasureUnitsContract> GetUserMesuareUnits(DataContracts.MeasureUnitsRequestContract req)
        {

            return ThrowIfServerError(await this.client.GetUserMesuareUnits(req).ConfigureAwait(false));
        }
    }
}

using System.Threading.Tasks;
using GALRARIX.DataContracts;
using GALRARIX.DALs;
using GALRARIX.CommonClasses;
using GALRARIX.Cache;

namespace GALRARIX.BusinessLogics
{
    public partial class GetFirmRequisitesController
    {
        /// <summary>
        /// Returns the cached requisites unless forceLoad is set; on a miss they are fetched from
        /// the server and cached under the firm id. Returns null if the server gives nothing.
        /// </summary>
        public static async Task<FirmRequisitesInfo> GetFirmRequisitesInfo(int firmId, bool forceLoad = false)
        {
            FirmRequisitesInfo result = null;

            if (!forceLoad)
            {
                result = GetFirmRequisitesInfoFromCache(firmId);
            }

            if (result == null)
            {
                var answer = await new GetFirmRequisitesDAL().GetData(new GetFirmRequisitesRequestContract { FirmId = firmId });

                if (answer != null && answer.FirmRequisitesInfo != null)
                {
                    result = answer.FirmRequisitesInfo;
                    using (var cache = new GenericCache())
                    {
                        cache.AddOrUpdateEntry(GenericEntityType.FirmRequisites, firmId, result);
                    }
                }
            }

            return result;
        }
    }
}

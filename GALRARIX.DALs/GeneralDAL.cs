/*
 * Base for data-access classes. Each instance gets its own service client from the factory, and
 * ThrowIfServerError turns any reply whose error code is not Ok into a ServerErrorException.
 */
using System;

using GALRARIX.CommonClasses;
using GALRARIX.ServiceFacade;

namespace GALRARIX.DALs
{
	public class GeneralDAL
	{
		public GeneralDAL()
		{
			client = ServiceClientFactory.CreateClient();
		}

		protected static string LongDateToStringDate(long unixTime)
		{
			DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			// The value counts seconds from the epoch: 86400 gives 1970-01-02T00:00:00Z, and the Z
			// is copied as a literal character.
			return unixEpoch.AddSeconds(unixTime).ToString("yyyy-MM-ddTHH:mm:ssZ");
		}

		public static T ThrowIfServerError<T>(T response)
			where T : class
		{
			int errorCode = NetHelper.GetErrorCode(response);
			if (errorCode != EntitiesCommonNames.Ok)
			{
				string errorDescription = NetHelper.GetErrorDescription(response);
				// A reply with no description gets a generic "server temporarily unavailable"
				// message and an empty description.
				if (BasicTypesHelper.IsNullOrEmpty(errorDescription))
					throw new ServerErrorException("Сервер временно недоступен (код ошибки " + errorCode + ")", errorCode, "", false);

				throw new ServerErrorException(errorDescription + " (код ошибки " + errorCode + ")", errorCode, errorDescription, false);
			}

			return response;
		}

		protected WebServiceClient client;
	}
}

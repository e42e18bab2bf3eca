/*
 * Signs a user in, refreshes and revokes access tokens by posting request contracts to the auth
 * service through NetHelper.InvokeJsonSvc with the fixed service login and password. Each response
 * passes through ThrowIfServerError, which turns a nonzero server error code into
 * ServerErrorException. Only after that check do sign-in and refresh copy the tokens into the
 * static Persistents store through FillPersistents, so a failed call leaves earlier tokens in
 * place. Logout instead logs failures to the console and returns null.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

#endregion

namespace GALRARIX.CommonClasses
{
	public class AuthHelper
	{
	    public static async Task<AccessTokenContract> AuthenticateAsync(string userName, string password,
		    Dictionary<string, string> headers)
	    {
		    // Blank credentials are rejected before any network call is made.
		    if (BasicTypesHelper.IsNullOrEmpty(userName) || BasicTypesHelper.IsNullOrEmpty(password))
			    throw new NotAuthorizedException();

		    // A missing push token is only logged; sign-in still goes ahead and sends it as it is.
		    if (string.IsNullOrEmpty(Persistents.PushToken))
		    {
			    Console.WriteLine("BL-AUTH: Persistents.PushToken is null or empty");
		    }

		    var request = new GetAccessTokenRequestContract
		    {
			    UserName = userName,
			    Password = MD5.GetMd5String(password),
			    PushToken = Persistents.PushToken
		    };

		    var accessTokenContract = ThrowIfServerError(await NetHelper.InvokeJsonSvc<AccessTokenContract>(
			                              Constants.GetTokenBaseUrl + Constants.GetTokenRelativeUrl,
			                              request, false, headers, Constants.ServiceLogin, Constants.ServicePassword)
		                              .ConfigureAwait(false));

		    FillPersistents(accessTokenContract);
		    return accessTokenContract;
	    }

	    public static async Task<AccessTokenContract> RefreshTokenAsync(string refreshToken, string pushToken,
		    Dictionary<string, string> headers)
	    {
		    // Only the refresh token is checked; a null or empty push token is passed on as given.
		    if (BasicTypesHelper.IsNullOrEmpty(refreshToken))
			    throw new ArgumentNullException();

		    Console.WriteLine("BL-AUTH: Refreshing token...");

		    var request = new RefreshAccessTokenRequestContract
		    {
			    RefreshToken = refreshToken,
			    PushToken = pushToken
		    };

		    var accessTokenContract = ThrowIfServerError(await NetHelper.InvokeJsonSvc<AccessTokenContract>(
			                              Constants.GetTokenBaseUrl + Constants.RefreshTokenRelativeUrl,
			                              request, false, headers, Constants.ServiceLogin, Constants.ServicePassword)
		                              .ConfigureAwait(false));

		    FillPersistents(accessTokenContract);
		    Console.WriteLine("BL-AUTH: Refresh token OK");
		    return accessTokenContract;
	    }

	    public static async Task<LogoutContract> LogoutAsync(Dictionary<string, string> headers)
	    {
		    Console.WriteLine("BL-AUTH: Logout...");

		    var request = new LogoutRequestContract
		    {
			    PushToken = Persistents.PushToken
		    };

		    LogoutContract res = null;

		    // Any exception, including a ServerErrorException from ThrowIfServerError, is caught
		    // and logged, so callers get null instead of an exception; Persistents is left
		    // unchanged either way.
		    try
		    {
			    res = ThrowIfServerError(await NetHelper.InvokeJsonSvc<LogoutContract>(
				                             Constants.GetTokenBaseUrl + Constants.LogoutRelativeUrl,
				                             request, false, headers, Constants.ServiceLogin, Constants.ServicePassword)
			                             .ConfigureAwait(false));

			    Console.WriteLine("BL-AUTH: Logout OK");
		    }
		    catch (Exception exc)
		    {
			    Console.WriteLine("BL-AUTH: Error {0}", exc.Message);
		    }

		    return res;
	    }

	    private static void FillPersistents(AccessTokenContract accessTokenContract)
	    {
		    Persistents.AccessToken = accessTokenContract.AccessToken;
		    // A response with no expiration date is stored as DateTime.MaxValue, the latest date
		    // DateTime can hold.
		    Persistents.AccessTokenExpiration = accessTokenContract.ExpirationDate ?? DateTime.MaxValue;
		    Persistents.RefreshToken = accessTokenContract.RefreshToken;
		    Persistents.FirmId = accessTokenContract.FirmId;
	    }

	    /// <summary>
	    /// Returns the response unchanged when NetHelper.GetErrorCode gives 0. Otherwise the
	    /// message is the server description followed by the code, e.g. code 7 gives "description
	    /// (код ошибки: 7)"; with a blank description a fixed authorization-error text takes its
	    /// place and the stored description is empty.
	    /// </summary>
	    private static T ThrowIfServerError<T>(T response) where T: class
	    {
		    var errCode = NetHelper.GetErrorCode(response);

		    if (errCode != 0)
		    {
			    var errDescr = NetHelper.GetErrorDescription(response);

                if (BasicTypesHelper.IsNullOrEmpty(errDescr))
                {
                    throw new ServerErrorException("Ошибка авторизации (код ошибки: " + errCode + ")", errCode, "");
                }

                throw new ServerErrorException(errDescr + " (код ошибки: " + errCode + ")", errCode, errDescr);
            }

		    return response;
	    }
	}
}

using System;

namespace GALRARIX.CommonClasses
{
	/// <summary>
	/// The session as InitController sees it, kept on top of Persistents.
	/// </summary>
	public static class ApplicationContext
	{
		public static int? UserId { get; set; }
		public static int? MerchantId { get; set; }
		public static int ConnectionType { get; set; }

		/// <summary>
		/// The firm of the signed-in account; null while none is known.
		/// </summary>
		public static int? FirmId
		{
			get { return Persistents.FirmId != 0 ? Persistents.FirmId : (int?)null; }
		}

		/// <summary>
		/// True while an access token is held and has not expired.
		/// </summary>
		public static bool IsAuthorized()
		{
			return !Persistents.AccessToken.IsNullOrEmpty() && Persistents.AccessTokenExpiration > DateTime.Now;
		}

		/// <summary>
		/// Takes the token into Persistents, as a sign-in does.
		/// </summary>
		public static void SetAccessTokenContract(AccessTokenContract token)
		{
			Persistents.AccessToken = token.AccessToken;
			Persistents.AccessTokenExpiration = token.ExpirationDate ?? DateTime.MaxValue;
			Persistents.RefreshToken = token.RefreshToken;
			Persistents.FirmId = token.FirmId;
		}
	}
}

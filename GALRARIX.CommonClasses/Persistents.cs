using System;

namespace GALRARIX.CommonClasses
{
	/// <summary>
	/// Process-wide state: the session token and settings read by every controller.
	/// </summary>
	public static class Persistents
	{
		public static string AccessToken { get; set; }
		public static DateTime AccessTokenExpiration { get; set; }
		public static string RefreshToken { get; set; }
		public static int FirmId { get; set; }
		public static string PushToken { get; set; }
		public static string AppVersion { get; set; }
		public static int ItemsOnPage { get; set; } = Constants.ItemsOnPageDefault;
		public static TimeSpan HashUpdateInterval { get; set; } = Constants.HashUpdateInterval;
	}
}

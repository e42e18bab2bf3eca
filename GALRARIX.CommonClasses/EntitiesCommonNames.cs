namespace GALRARIX.CommonClasses
{
	public static class EntitiesCommonNames
	{
		/// <summary>
		/// Name under which SettingsStorage keeps the access token.
		/// </summary>
		public const string AccessToken = "AccessToken";

		/// <summary>
		/// Result code of a reply without error (same as ErrorCodes.Success).
		/// </summary>
		public const int Ok = (int)ErrorCodes.Success;
	}
}

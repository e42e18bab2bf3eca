namespace GALRARIX.CommonClasses
{
	/// <summary>
	/// Error codes of the support-chat (helpdesk) calls, next to 1400 used when its settings cannot
	/// be read.
	/// </summary>
	public static class ErrorIdStorage
	{
		public const int INTERNET_CONNECTION_PROBLEMS = 1401;
		public const int INTERNET_CONNECTION_PROBLEMS_ON_UPLOAD_FILE = 1402;
	}
}

using System;
using SQLite;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// The one settings row (SettingsStorage). Property names match ModelGetSettings where the
	/// settings reply is filled from it.
	/// </summary>
	public class SettingsEntity
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public string UniqueDeviceId { get; set; }

		public string RefreshToken { get; set; }

		public int FirmId { get; set; }

		public string LastLoginName { get; set; }

		public string Pin { get; set; }

		public bool IsDemoMode { get; set; }

		public DateTime ConfigDate { get; set; }

		public string APIVersion { get; set; }

		public int ItemsOnPage { get; set; }

		public int MaxPagesLoad { get; set; }

		public int RefreshTokenExpiration { get; set; }
	}
}

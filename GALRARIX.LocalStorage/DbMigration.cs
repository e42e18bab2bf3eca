using System;
using System.Collections.Generic;
using GALRARIX.CommonClasses;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// Upgrades a database file of an older schema version (file MDbase&lt;version&gt;.db3).
	/// </summary>
	public class DbMigration
	{
		public static int CurrentVersion
		{
			get { return int.Parse(Constants.DbVersion); }
		}

		/// <summary>
		/// The SQL to run on a file of version fromVersion to bring it to toVersion. Tables that are
		/// missing are added by SqliteConnectionPool.CreateTables anyway; the schema change script,
		/// if one is set (Constants.DbUpdateNeeded), is added here. Null when the file cannot be
		/// migrated: an unknown version or a newer one.
		/// </summary>
		public List<string> GetMigrationScripts(string fromVersion, int toVersion)
		{
			int from;
			if (!int.TryParse(fromVersion, out from) || from > toVersion)
				return null;

			var scripts = new List<string>();
			if (from < toVersion && Constants.DbUpdateNeeded && !Constants.DbUpdateScript.IsNullOrEmpty())
				scripts.Add(Constants.DbUpdateScript);

			return scripts;
		}
	}
}

using System;
using System.Collections.Generic;
using GALRARIX.CommonClasses;
using SQLite;
using System.IO;
using System.Threading;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Linq;
using Miretra.Logger;
using System.Reflection;
using System.IO.Compression;

namespace GALRARIX.LocalStorage
{
	public static class SqliteConnectionPool
	{
		/// <summary>
		/// Setting a different value rebuilds the pool through Init before the flag changes,
		/// because Init compares the requested mode against the current one.
		/// </summary>
		public static bool DemoMode {
			get { return demo; }
			set {
				if (value != demo) {
					SqliteConnectionPool.Init (value);
					demo = value;
				}
			}
		}
		/// <summary>
		/// Grows each time the pool is built, so storages that keep a row in memory can tell that
		/// the database file may have changed (demo switch).
		/// </summary>
		public static int Generation { get; private set; }
		static object GetDbFolder ()
		{
			var root = FileIoHelper.GetLocalFolder ();
			return FileIoHelper.GetOrCreateSubfolder (root, "Db");
		}
		static SQLite.SQLiteConnection CreateConnection (string filename = null)
		{
			SQLite.SQLiteConnection connection = null;

			if (filename == null) {
				filename = GetDbPath ();
			}
			
			// The second argument turns off storing DateTime values as ticks.
			connection = new SQLite.SQLiteConnection (filename, false);
			
			
			// A one-minute busy timeout lets the ten pooled connections wait on each other's locks
			// rather than fail at once.
			connection.BusyTimeout = new TimeSpan (0, 1, 0);
			connection.Trace = false;

			
			CreateTables (connection);
			
			return connection;
		}
		static string GetDbFilename ()
		{
			// The schema version is part of the file name, so a version bump makes older files
			// look like migration candidates.
			return "MDbase" + DbMigration.CurrentVersion.ToString () + ".db3";
		}

		public static string GetDbPath ()
		{
			var dbFolder = GetDbFolder ();
			
			
			
			return FileIoHelper.GetFolderPath (dbFolder) + Path.DirectorySeparatorChar + GetDbFilename ();
		}
		static List<string> GetMigrateScript (string version)
		{
			DbMigration migration = new DbMigration ();
			List<string> script = migration.GetMigrationScripts(version, DbMigration.CurrentVersion);

			// An empty script list gets a "pass" marker, which the execute loop skips, so a
			// same-version file still counts as migrated.
			if (script.Count == 0)
				script.Add("pass");

			return script;
		}
		static bool MigrateFile (object file)
		{
			PerfomanceMeterHelper.Log ("Begin migrating DB");
			
			string version = "unknown";
			SQLite.SQLiteConnection connection = null;
			try {
				var fileName = FileIoHelper.GetFilePath (file);
				string rawVersionStr = Path.GetFileNameWithoutExtension (fileName);
				// Whatever is left after stripping the prefix is passed to DbMigration as the
				// source version.
				version = rawVersionStr.Replace ("MDbase", ""); // In future another templates are possible
				
				
				// Sanity Checks
				List<string> scripts = GetMigrateScript (version);
				if (scripts == null) 
					return false;
				
				connection = CreateConnection (fileName);
				
				
				// Execute
				foreach (var script in scripts) {
					if (script == "pass")
						continue;
					
					connection.Execute (script);
				}
				// The connection is closed before the file is copied to the current name, so no
				// open handle holds the source.
				connection.Dispose ();
				connection = null;
				
				// The migrated file is copied under the current name; MigrateOlderDb then deletes
				// the source.
				FileIoHelper.CopyFile (GetDbFolder (), file, GetDbFilename ());
				
				
				PerfomanceMeterHelper.Log ("End migrating DB");
				return true;
			} catch (Exception ex) {
				LogManager.AddLogRecord ("Migrate script failed [v. {0} -> {1}]: {2}", version, DbMigration.CurrentVersion, ex.ToString ());
				
				if (connection != null) {
					connection.Dispose ();
					connection = null;
				}
				
				PerfomanceMeterHelper.Log ("Error migrating DB");
				return false;
			}
		}
		static LinkedList<SQLite.SQLiteConnection> _free_connections = new LinkedList<SQLiteConnection> ();
		static object _lock_object = new object ();
		static object _destroypool_lock = new object();
		static bool _initialized = false;
		static Semaphore _semaphore = new Semaphore (10, 10);
		static bool demo = false;
		
		/// <summary>
		/// Goes throught db connections bundles and tries to find an old-version DB
		/// Updates found one to the current version
		/// </summary>
		/// <returns>true if migration detected, false otherwise</returns>
		static bool MigrateOlderDb ()
		{
			var dbFolder = GetDbFolder ();
			var files = FileIoHelper.GetFolderFiles (dbFolder);
			var actualName = GetDbFilename ();
			// Once a current file exists, older files are only deleted and never migrated.
			var exists = FileIoHelper.FileExists (dbFolder, actualName);
			Console.WriteLine ("DB exists: {0}", exists);

			
			foreach (var file in files) {
				// Skip actual file
				var fileName = Path.GetFileName (FileIoHelper.GetFilePath (file)).ToLower ();
				// File names are compared case-insensitively.
				if (fileName == actualName.ToLower ())
					continue; // Don't do anything with actual DB
				
				// Don't touch other files
				if (!Path.GetFileNameWithoutExtension (FileIoHelper.GetFilePath (file)).ToLower ().Contains ("MDbase".ToLower ()))
					continue;
				
				// Try to find a suitable DB file
				if (!exists)
					exists = MigrateFile (file);
				
				
				// Erase the file
				FileIoHelper.DeleteFile (file);
			}

			return exists;
		}
		static void DestroyConnection (SQLiteConnection connection)
		{
			connection.Dispose ();
		}
		static void DestroyPool ()
		{
			lock (_destroypool_lock) {
				if (!_initialized)
					return;
				
				// Takes back every permit, so this blocks until every borrowed connection has been
				// released into the list.
				for (int i = 0; i < 10; ++i)
					_semaphore.WaitOne ();
				
				LinkedList<SQLiteConnection> free_connections = _free_connections;
				lock (_lock_object) {
					_free_connections = new LinkedList<SQLiteConnection> ();                    
				}
				
				foreach (var connection in free_connections) {
					DestroyConnection (connection);
				}
				
				_initialized = false;
			}
		}
		
		
		
		/// <summary>
		/// Creates a DB connections bundle.
		/// NOTE: DOESN'T check the DB version from the file!
		/// </summary>
		static void CreatePool (bool demo)
		{
			// Assumes the pool is empty; every call adds ten connections and resets the semaphore
			// to ten.
			lock (_lock_object) {
				for (int i = 0; i < 10; ++i) {
					SQLite.SQLiteConnection connection = CreateConnection ();
					
					_free_connections.AddLast (connection);
				}
			
				// Count checks
				while (_semaphore.WaitOne (0)) {
				}
			}
			_semaphore.Release (10);
		}





		/// <summary>
		/// Thread safe connections aquiring from pool
		/// </summary>
		public static SQLite.SQLiteConnection AcquireConnection ()
		{
			// Blocks until one of the ten connections is free; the permit guarantees the list is
			// not empty.
			_semaphore.WaitOne ();
			
			SQLite.SQLiteConnection result = null;
			lock (_lock_object) {
				result = _free_connections.First.Value;
				_free_connections.RemoveFirst ();
			}



			return result;
		}

		/// <summary>
		/// Thread safe connections returning to pool
		/// </summary>
		public static void ReleaseConnection (SQLite.SQLiteConnection connection)
		{
			lock (_lock_object) {
				_free_connections.AddLast (connection);
				// The permit is released inside the lock so that a waiting acquirer always finds a
				// connection in the list.
				_semaphore.Release ();
			}
		}
		
		
		/// <summary>
		/// Initializes pool of database connections and DB itself.
		/// Copies and migrates DBs if needed
		/// </summary>
		public static void Init (bool? demoN = null)
		{
			bool useDemo = demoN.HasValue ? demoN.Value : DemoMode;


			// Runs again only when uninitialized or when the mode changes.
			if (_initialized && useDemo == DemoMode)
				return;


			DestroyPool ();
			
			if (useDemo != DemoMode)
				try {
					// Entering demo mode parks the real DB under the name with a trailing
					// underscore; leaving demo mode deletes the demo file and moves the parked
					// file back. Failures are swallowed so a missing file does not stop init.
					if (DemoMode == false) {
						File.Delete (GetDbPath () + "_");
						File.Move (GetDbPath (), GetDbPath () + "_");
					} else
					{
						File.Delete (GetDbPath());
						try {
							File.Move (GetDbPath () + "_", GetDbPath ());
						} catch (Exception) {
							
						}
					}
				} catch (Exception) {
					
				}


			
			
			
			var isNewDb = false;

			// Copy basic db file
			if (useDemo) {
				// A demo session always starts from a fresh bundled copy.
				CopyInitialDb (true);
				isNewDb = true;
			} else {
				EnsureNotDemoDb ();
			}


			lock (_lock_object) {
				// Lets protobuf-net serialize types without contract attributes, with tags
				// inferred from member names.
				RuntimeTypeModel.Default.AutoAddMissingTypes = true;
				RuntimeTypeModel.Default.AutoAddProtoContractTypesOnly = false;
				RuntimeTypeModel.Default.InferTagFromNameDefault = true;
				
				// Migrate DB if needed
				if (!useDemo && !MigrateOlderDb()) {
					isNewDb = CopyInitialDb (false);
					var connection = CreateConnection ();
					CreateTables (connection);

					//      FORCE TO REREAD SETTINGS
					if (isNewDb) {
						// A fresh bundled DB may carry device credentials, so they are blanked to
						// force the settings to be read again.
						connection.Execute ("update SettingsEntity set UniqueDeviceId = '', RefreshToken = ''");
					}
					connection.Dispose ();
				}
				
				CreatePool (useDemo);

				_initialized = true;
				Generation++;
			}
		}
		static void EnsureNotDemoDb ()
		{
			Console.WriteLine("EV-BL: Checking that a DB is demo");
			var demo = false;
			try {
				// Opening a missing file would create an empty current DB, and MigrateOlderDb would
				// then delete the older files unmigrated and never copy the bundled one.
				if (!File.Exists (GetDbPath ()))
					return;
				SQLiteConnection connection = CreateConnection (GetDbPath ());
				var settings = connection.Table<SettingsEntity> ().FirstOrDefault ();
				if (settings != null) {
					// The row is only read here: its device id, refresh token and PIN are blanked
					// so that they stay out of the log.
					settings.UniqueDeviceId = settings.RefreshToken = settings.Pin = null;
					Console.WriteLine ("EV-BL: Got SE : {0}", settings.SerializeXml ());
					
					demo = settings.IsDemoMode;
				}
				
				connection.Dispose ();
				
				// A leftover demo DB is deleted so that it is never used as the real one.
				if (demo == true) {
					File.Delete (GetDbPath ());
				}

			} catch (Exception ex) {
				Console.WriteLine("EV-BL: Error checking that a DB is demo: {0}", ex.ToString());
			}
			
			
		}
		static void MarkDbAsDemo ()
		{
			try {
				SQLiteConnection connection = CreateConnection (GetDbPath ());
				var settings = connection.Table<SettingsEntity> ().FirstOrDefault ();
				if (settings == null) {
					settings = new SettingsEntity ();
					settings.IsDemoMode = true;
					connection.Insert (settings);
				} else {
					settings.IsDemoMode = true;
					connection.Update (settings);
					Console.WriteLine ("EV-BL: Got SE : {0}", settings.SerializeXml ());
					
				}
				connection.Dispose ();
			} catch (Exception ex) {
				Console.WriteLine("EV-BL: Mark db as demo error: {0}", ex.ToString());
			}
		}
		
		static void CreateTables (SQLiteConnection connection)
		{
			// Creating the tables on every connection also adds missing tables to files that have
			// been copied in or migrated.
			connection.CreateTable<GenericCacheEntity> (CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
			connection.CreateTable<PageEntity> (CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
			connection.CreateTable<PictureEntity> (CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
			connection.CreateTable<SettingsEntity> (CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
			connection.CreateTable<HashEntity> (CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
			connection.CreateTable<ChatEntity> (CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
			connection.CreateTable<PostEntity> (CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
			connection.CreateTable<AttachmentEntity> (CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
			connection.CreateTable<KayakoSettingEntity> (CreateFlags.ImplicitPK);
		}
		static void RestoreDemoDB ()
		{
			CopyInitialDb (demo: true);
		}
		
		private static byte[] ReadStream (Stream stream)
		{
			var bytes = new byte [2048];
		
			var result = new List<byte> ();
			
			int bytesRead;
			do {
				bytesRead = stream.Read (bytes, 0, bytes.Length);
				if (bytesRead > 0) {
					// A short read copies only the bytes that were filled.
					if (bytesRead < bytes.Length) { // This will happen on the end
						for (int i = 0; i < bytesRead; ++i)
							result.Add (bytes [i]);
					} else
						result.AddRange (bytes);
				}
			} while (bytesRead > 0);
		
			return result.ToArray ();
		}
		static void WriteStreamToFile (Stream stream, object file)
		{
			PerfomanceMeterHelper.Log ("Writing stream to file");
			
			var bytes = ReadStream (stream);
			
			
			
			
			FileIoHelper.WriteFileContents (file, bytes);
			
			PerfomanceMeterHelper.Log ("Done writing stream to file");
		}
		
		/// <returns>bool - Copied or not</returns>
		static bool CopyInitialDb (bool demo)
		{
			var stream = GetInitFile (demo);

			if (stream != null) {
				WriteStreamToFile (stream, GetDbPath ());
				stream.Dispose ();
				if (demo)
					MarkDbAsDemo ();
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Tries to find a DB file bundled with libary
		/// </summary>
		/// <returns>The init file</returns>
		static Stream GetInitFile (bool demo)
		{
			var assembly = Assembly.GetExecutingAssembly ();
			// The resource name follows the current DB file name, for example
			// MDbase<version>[.demo].db3.gz, and the resource is stored gzip-compressed.
			var resPath = "GALRARIX.LocalStorage.Resources." + Path.GetFileNameWithoutExtension (GetDbPath ()) + (demo ? ".demo" : "") + ".db3.gz";
			var resStream = assembly.GetManifestResourceStream (resPath);
			
			if (resStream != null) {
				return new GZipStream (resStream, CompressionMode.Decompress);
			} else 
				return null;
		}
	}
}

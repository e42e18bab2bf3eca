/*
 * Tests the local SQLite storage: the generic entity cache, page, hash and settings stores, the
 * switch between the real and the demo database, and the VAT sum helper. A module initializer
 * points HOME at a fresh temp folder, so every storage opened by any test uses a database there.
 * Storage tests run one at a time in the "LocalDb" collection because they share that one database
 * file and the process-wide demo flag. Between steps, tests call ClearAllInmemory so that later
 * reads must come from SQLite and not from memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using GALRARIX.LocalStorage;
using SQLite;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>
	/// The local database lives under the personal folder ($HOME/Documents/Db on Linux). The pool
	/// is process-wide and reads the path on every call, so HOME is pointed at a fresh temp folder
	/// when the test assembly loads, before any test (of any class) opens a storage. Tests that
	/// switch the database (demo mode) run in the "LocalDb" collection, alone.
	/// </summary>
	public static class LocalDbHome
	{
		/// <summary>
		/// Null until the first Ensure call; after that it holds the temp folder HOME points at,
		/// for the rest of the process.
		/// </summary>
		static string _home;

		/// <summary>
		/// Runs once when the test assembly is loaded, before any test constructor, so no storage
		/// can resolve its path from the real HOME.
		/// </summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			Ensure();
		}

		public static void Ensure()
		{
			// The lock plus the null check make later calls, such as the one in the StorageTests
			// constructor, return without creating a second folder.
			lock (typeof(LocalDbHome))
			{
				if (_home != null)
					return;
				// The "N" format gives 32 hex digits with no hyphens, so each run gets its own
				// empty folder and starts with no database.
				_home = Path.Combine(Path.GetTempPath(), "galrarix-tests-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(_home);
				Environment.SetEnvironmentVariable("HOME", _home);
			}
		}
	}

	/// <summary>
	/// Tests in this collection never run in parallel with one another, which the demo switch and
	/// the shared database file need.
	/// </summary>
	[CollectionDefinition("LocalDb", DisableParallelization = true)]
	public class LocalDbCollection
	{
	}

	[Collection("LocalDb")]
	public class StorageTests
	{
		public StorageTests()
		{
			LocalDbHome.Ensure();
			// Each test starts on the real database, even if an earlier test ended with demo mode
			// on.
			SqliteConnectionPool.DemoMode = false;
		}

		/// <summary>
		/// Counts rows straight from the GenericCacheEntity table through its own connection,
		/// outside the pool and the cache, so a test sees what is actually stored on disk.
		/// </summary>
		static int RowCount(GenericEntityType type, long remoteId, long parentId)
		{
			using (var connection = new SQLiteConnection(SqliteConnectionPool.GetDbPath(), false))
			{
				return connection.ExecuteScalar<int>("select count(*) from GenericCacheEntity where Type = ? and RemoteId = ? and ParentId = ?", type.ToInt(), remoteId, parentId);
			}
		}

		[Fact]
		public void GenericCacheKeepsUpdatesListsDeletesAndReloadsFromSqlite()
		{
			var type = GenericEntityType.Stocks;
			using (var cache = new GenericCache())
			{
				// The database lasts for the whole run, so rows left for parents 0 and 7 by an
				// earlier test are cleared first.
				cache.DeleteForType(type, 0);
				cache.DeleteForType(type, 7);

				cache.AddOrUpdateEntry(type, 11, 7, new ContractorInfo { Id = 11, Name = "first" });
				cache.AddOrUpdateEntry(type, 12, 7, new ContractorInfo { Id = 12, Name = "second" });
				// The overload with no parent stores the entry under parent 0, as the lists for
				// parent 0 below show.
				cache.AddOrUpdateEntry(type, 13, new ContractorInfo { Id = 13, Name = "homeless" });

				Assert.Equal("first", cache.GetValue<ContractorInfo>(type, 11, 7).Name);
				// The same remote id under another parent is a different key, so nothing is found.
				Assert.Null(cache.GetValue<ContractorInfo>(type, 11, 0));

				// An update rewrites the entry's own row, not another one.
				cache.AddOrUpdateEntry(type, 12, 7, new ContractorInfo { Id = 12, Name = "second, updated" });
				Assert.Equal("second, updated", cache.GetValue<ContractorInfo>(type, 12, 7).Name);
				Assert.Equal(1, RowCount(type, 12, 7));

				// Lists are kept per parent.
				Assert.Equal(new[] { "homeless" }, cache.GetList<ContractorInfo>(type, 0).Select(c => c.Name).ToArray());
				Assert.Equal(new[] { "first", "second, updated" }, cache.GetList<ContractorInfo>(type, 7).Select(c => c.Name).OrderBy(n => n).ToArray());
				// Reading parent 0 again after parent 7 shows that listing one parent does not
				// change another parent's list.
				Assert.Equal(new[] { "homeless" }, cache.GetList<ContractorInfo>(type, 0).Select(c => c.Name).ToArray());
				// With an id list, only those ids are returned from within the given parent.
				Assert.Equal(new[] { 11, 12 }, cache.GetList<ContractorInfo>(type, new List<long> { 11, 12 }, 7).Select(c => c.Id).OrderBy(i => i).ToArray());

				cache.Delete(type, 11, 7);
				Assert.Null(cache.GetValue<ContractorInfo>(type, 11, 7));
				Assert.Equal(new[] { "second, updated" }, cache.GetList<ContractorInfo>(type, 7).Select(c => c.Name).ToArray());
			}

			// Without the in-memory copy everything comes back from SQLite.
			CacheBase<GenericCacheStorage>.ClearAllInmemory();
			using (var cache = new GenericCache())
			{
				Assert.Null(cache.GetValue<ContractorInfo>(type, 11, 7));
				Assert.Equal("second, updated", cache.GetValue<ContractorInfo>(type, 12, 7).Name);
				Assert.Equal("homeless", cache.GetValue<ContractorInfo>(type, 13).Name);
				Assert.Equal(new[] { "second, updated" }, cache.GetList<ContractorInfo>(type, 7).Select(c => c.Name).ToArray());
				Assert.Equal(new[] { "homeless" }, cache.GetList<ContractorInfo>(type, 0).Select(c => c.Name).ToArray());

				cache.DeleteForType(type, 7);
				Assert.Empty(cache.GetList<ContractorInfo>(type, 7));
				Assert.Equal(0, RowCount(type, 12, 7));
				Assert.Equal(new[] { "homeless" }, cache.GetList<ContractorInfo>(type, 0).Select(c => c.Name).ToArray());
				// Cleanup, so parent 0 is empty for later tests.
				cache.DeleteForType(type, 0);
			}
		}

		[Fact]
		public void PagesHashesAndSettingsAreKeptPerKey()
		{
			var type = GenericEntityType.SettlementAccountOperations;
			using (var pages = new PageCache())
			{
				pages.DeleteForType(type, 0);
				// The extra argument 5 makes a separate key, so this page and the page for (1, 2,
				// 3) with no extra argument are both kept, as the reads below show.
				pages.AddPage(type, 1, 2, 3, 5, new List<long> { 5, 6, 7 });
				pages.AddPage(type, 1, 2, 3, new List<long> { 1, 2 });
				pages.AddPage(type, 2, 2, 3, new List<long> { 3, 4 });
				// The same key stored again replaces the page.
				pages.AddPage(type, 1, 2, 3, new List<long> { 8, 9 });
			}
			using (var hashes = new HashesCache())
			{
				// A hash stored with three key parts and one stored with two are separate entries.
				hashes.Add(type, new HashInfo { Hash = "h-parent", TotalItems = 42 }, 1, 2, 3);
				hashes.Add(type, new HashInfo { Hash = "h-root", TotalItems = 7 }, 1, 2);
			}

			CacheBase<GenericCacheStorage>.ClearAllInmemory();
			using (var pages = new PageCache())
			{
				Assert.Equal(new long[] { 5, 6, 7 }, pages.GetPage(type, 1, 2, 3, 5));
				Assert.Equal(new long[] { 8, 9 }, pages.GetPage(type, 1, 2, 3));
				Assert.Equal(new long[] { 3, 4 }, pages.GetPage(type, 2, 2, 3));
				// A change to any one part of the key misses, so null is returned rather than a
				// near match.
				Assert.Null(pages.GetPage(type, 1, 0, 3));
				Assert.Null(pages.GetPage(type, 1, 2, 0));

				pages.DeleteForType(type, 0);
				Assert.Null(pages.GetPage(type, 1, 2, 3));
			}
			using (var hashes = new HashesCache())
			{
				var parent = hashes.Get(type, 1, 2, 3);
				Assert.Equal("h-parent", parent.Hash);
				Assert.Equal(42, parent.TotalItems);
				Assert.Equal(7, hashes.Get(type, 1, 2).TotalItems);
				Assert.Null(hashes.Get(type, 2, 2, 3));

				// HashUpdateInterval is a global setting; it is saved here and restored in the
				// finally block so other tests keep their value.
				var interval = Persistents.HashUpdateInterval;
				try
				{
					// With a ten-minute interval, a hash stored moments ago counts as up to date,
					// until Reset makes it stale.
					Persistents.HashUpdateInterval = TimeSpan.FromMinutes(10);
					Assert.True(hashes.IsUpToDate(type, 1, 2, 3));
					hashes.Reset(type, 1, 2, 3);
					Assert.False(hashes.IsUpToDate(type, 1, 2, 3));
				}
				finally
				{
					Persistents.HashUpdateInterval = interval;
				}
			}

			string deviceId;
			using (var settings = new SettingsStorage())
			{
				var entity = settings.Get();
				deviceId = entity.UniqueDeviceId;
				// The device id is 32 characters long.
				Assert.Equal(32, deviceId.Length);
				entity.LastLoginName = "demo@example.ru";
				settings.Set(entity);
				// Saving twice, the second time with a freshly read entity, must still leave a
				// single settings row, as Assert.Single checks below.
				settings.Set(settings.Get());
			}
			// The static lookup returns the same device id as the stored entity.
			Assert.Equal(deviceId, SettingsStorage.GetDeviceUniqueId());
			using (var connection = new SQLiteConnection(SqliteConnectionPool.GetDbPath(), false))
			{
				var rows = connection.Query<SettingsEntity>("select * from SettingsEntity");
				Assert.Single(rows);
				Assert.Equal("demo@example.ru", rows[0].LastLoginName);
				Assert.Equal(deviceId, rows[0].UniqueDeviceId);
			}
		}

		// A switch of database waits until the connections in use are back, then every connection
		// of the pool works on the other database.
		[Fact]
		public void DemoSwitchWaitsForTheConnectionsInUse()
		{
			var held = new GenericCache();
			var switched = System.Threading.Tasks.Task.Run(() => SqliteConnectionPool.DemoMode = true);
			try
			{
				// The held cache keeps a connection out of the pool, so the switch must still be
				// blocked after half a second.
				Assert.False(switched.Wait(500));
			}
			finally
			{
				held.Dispose();
			}
			// Once that connection is returned, the switch must finish.
			Assert.True(switched.Wait(10000));
			CacheBase<GenericCacheStorage>.ClearAllInmemory();
			try
			{
				var caches = Enumerable.Range(0, 10).Select(i => new GenericCache()).ToList();
				// Ten caches are held at once so the pool has to serve several connections; the
				// last one must still read the demo firm with id 100001.
				Assert.Equal(100001, caches[9].GetValue<FirmAccountInfo>(GenericEntityType.TradeFirmInfo).FirmId);
				caches.ForEach(c => c.Dispose());
			}
			finally
			{
				SqliteConnectionPool.DemoMode = false;
				CacheBase<GenericCacheStorage>.ClearAllInmemory();
			}
		}

		[Fact]
		public void DemoModeGivesAFreshDemoCopyAndBringsTheRealDatabaseBack()
		{
			// An entry with id 424242 is written to the real database before the switch; the test
			// checks it is hidden in demo mode, is back afterwards, and is deleted at the end.
			using (var cache = new GenericCache())
				cache.AddOrUpdateEntry(GenericEntityType.ServiceGoodInfo, 424242, new ContractorInfo { Id = 424242, Name = "real" });
			string deviceId;
			using (var settings = new SettingsStorage())
			{
				Assert.False(settings.Get().IsDemoMode);
				deviceId = settings.Get().UniqueDeviceId;
			}

			try
			{
				SqliteConnectionPool.DemoMode = true;
				CacheBase<GenericCacheStorage>.ClearAllInmemory();
				using (var cache = new GenericCache())
				{
					var user = cache.GetValue<UserInfoContract>(GenericEntityType.User);
					Assert.NotNull(user.UserInfo);
					Assert.NotEmpty(user.UserRights);
					var firm = cache.GetValue<FirmAccountInfo>(GenericEntityType.TradeFirmInfo);
					Assert.Equal(100001, firm.FirmId);
					Assert.NotNull(cache.GetValue<FirmRequisitesInfo>(GenericEntityType.FirmRequisites, firm.FirmId));
					Assert.NotEmpty(cache.GetList<ContractorInfo>(GenericEntityType.Contractor, 0));
					Assert.Null(cache.GetValue<ContractorInfo>(GenericEntityType.ServiceGoodInfo, 424242));

					// Written into the demo copy only; it must be gone when demo mode is entered
					// again.
					cache.AddOrUpdateEntry(GenericEntityType.ServiceGoodInfo, 515151, new ContractorInfo { Id = 515151, Name = "demo change" });
				}
				using (var connection = new SQLiteConnection(SqliteConnectionPool.GetDbPath(), false))
					Assert.True(connection.Table<SettingsEntity>().First().IsDemoMode);
				using (var settings = new SettingsStorage())
					Assert.True(settings.Get().IsDemoMode);

				// Leaving demo mode reads the real database's settings; its device id stays out of the
				// log. Entering demo mode again starts from a fresh copy.
				var log = new StringWriter();
				// Console output is captured during the switch back; the finally block restores
				// the real output even if the switch throws.
				var stdout = Console.Out;
				Console.SetOut(log);
				try { SqliteConnectionPool.DemoMode = false; } finally { Console.SetOut(stdout); }
				// The switch back must write a log line containing "Got SE" but must not print the
				// real device id read earlier.
				Assert.Contains("Got SE", log.ToString());
				Assert.DoesNotContain(deviceId, log.ToString());
				SqliteConnectionPool.DemoMode = true;
				CacheBase<GenericCacheStorage>.ClearAllInmemory();
				using (var cache = new GenericCache())
				{
					Assert.Null(cache.GetValue<ContractorInfo>(GenericEntityType.ServiceGoodInfo, 515151));
					Assert.Equal(100001, cache.GetValue<FirmAccountInfo>(GenericEntityType.TradeFirmInfo).FirmId);
				}

				// An update of the schema version: the real database is found only under an older
				// version's name, and leaving demo mode migrates it.
				File.Move(SqliteConnectionPool.GetDbPath() + "_", SqliteConnectionPool.GetDbPath().Replace("MDbase" + DbMigration.CurrentVersion, "MDbase" + (DbMigration.CurrentVersion - 1)));
			}
			finally
			{
				SqliteConnectionPool.DemoMode = false;
				CacheBase<GenericCacheStorage>.ClearAllInmemory();
			}

			using (var cache = new GenericCache())
			{
				Assert.Equal("real", cache.GetValue<ContractorInfo>(GenericEntityType.ServiceGoodInfo, 424242).Name);
				Assert.Null(cache.GetValue<ContractorInfo>(GenericEntityType.ServiceGoodInfo, 515151));
				cache.Delete(GenericEntityType.ServiceGoodInfo, 424242);
			}
			using (var connection = new SQLiteConnection(SqliteConnectionPool.GetDbPath(), false))
				Assert.DoesNotContain(connection.Table<SettingsEntity>().ToList(), s => s.IsDemoMode);
			using (var settings = new SettingsStorage())
				Assert.False(settings.Get().IsDemoMode);
		}

		static DocItem Item(double price, double priceWithNds, double count, NdsType ndsType, bool custom = false)
		{
			return new DocItem { Price = price, PriceWithNDS = priceWithNds, Count = count, NdsType = ndsType, IsCustomSums = custom };
		}

		/// <summary>
		/// Each value is compared after rounding to two decimal places, so 84.745 and 84.75 are
		/// equal.
		/// </summary>
		static void AssertSums(DocItem item, double price, double priceWithNds, double sum, double sumNds, double sumWithNds)
		{
			Assert.Equal(price, item.Price, 2);
			Assert.Equal(priceWithNds, item.PriceWithNDS, 2);
			Assert.Equal(sum, item.Sum, 2);
			Assert.Equal(sumNds, item.SumNDS, 2);
			Assert.Equal(sumWithNds, item.SumWithNDS, 2);
		}

		[Fact]
		public void NdsHelperComputesLineAndDocumentSumsInEveryMode()
		{
			// VAT on top of the net price.
			AssertSums(NdsHelper.CalculateDocItemSums(Item(100, 0, 33, NdsType.Nds18), true, NdsMode.NdsTop, false), 100, 118, 3300, 594, 3894);
			// 135 × 22 = 2970 net; 10% of that is 297, giving 3267, and the unit price with VAT is
			// 148.5.
			AssertSums(NdsHelper.CalculateDocItemSums(Item(135, 0, 22, NdsType.Nds10), true, NdsMode.NdsTop, false), 135, 148.5, 2970, 297, 3267);
			AssertSums(NdsHelper.CalculateDocItemSums(Item(50, 0, 2, NdsType.NdsZero), true, NdsMode.NdsTop, false), 50, 50, 100, 0, 100);

			// VAT inside the gross price.
			AssertSums(NdsHelper.CalculateDocItemSums(Item(0, 118, 10, NdsType.Nds18), true, NdsMode.NdsInside, false), 100, 118, 1000, 180, 1180);
			AssertSums(NdsHelper.CalculateDocItemSums(Item(0, 55, 3, NdsType.Nds10), true, NdsMode.NdsInside, false), 50, 55, 150, 15, 165);
			// 100 gross with 18% inside gives 100 / 1.18 = 84.745, shown as 84.75, with 15.25 of
			// VAT.
			AssertSums(NdsHelper.CalculateDocItemSums(Item(0, 100, 1, NdsType.Nds18), true, NdsMode.NdsInside, false), 84.75, 100, 84.75, 15.25, 100);

			// No VAT: by mode, or for a document without VAT whatever the mode.
			AssertSums(NdsHelper.CalculateDocItemSums(Item(250, 0, 4, NdsType.Nds18), true, NdsMode.NdsNone, false), 250, 250, 1000, 0, 1000);
			// When the document's VAT flag is false, the given gross price of 295 is ignored and
			// is replaced by the net price.
			AssertSums(NdsHelper.CalculateDocItemSums(Item(250, 295, 4, NdsType.Nds18), false, NdsMode.NdsTop, false), 250, 250, 1000, 0, 1000);

			// A whole-document recalculation leaves hand-entered sums alone; a single line is computed.
			var custom = Item(10, 0, 1, NdsType.Nds18, true);
			custom.Sum = 9; custom.SumNDS = 2; custom.SumWithNDS = 11;
			// With the last argument true, the line marked IsCustomSums keeps its typed sums 9, 2
			// and 11, and its gross price stays 0.
			AssertSums(NdsHelper.CalculateDocItemsSums(new List<DocItem> { custom }, true, NdsMode.NdsTop, true)[0], 10, 0, 9, 2, 11);
			// With the last argument false, the same line is computed: 10 + 18% gives 11.8.
			AssertSums(NdsHelper.CalculateDocItemSums(custom, true, NdsMode.NdsTop, false), 10, 11.8, 10, 1.8, 11.8);

			var items = NdsHelper.CalculateDocItemsSums(new List<DocItem> { Item(100, 0, 33, NdsType.Nds18), Item(135, 0, 22, NdsType.Nds10) }, true, NdsMode.NdsTop);
			// Document totals add up the lines: 3300 + 2970 = 6270 net, 594 + 297 = 891 VAT, and
			// 7161 gross.
			Assert.Equal(6270, NdsHelper.CalculateDocumentSum(items), 2);
			Assert.Equal(891, NdsHelper.CalculateDocumentSumNDS(items), 2);
			Assert.Equal(7161, NdsHelper.CalculateDocumentSumWithNDS(items), 2);

			items = NdsHelper.CalculateDocItemsSums(new List<DocItem> { Item(0, 118, 10, NdsType.Nds18), Item(0, 100, 1, NdsType.Nds18) }, true, NdsMode.NdsInside, true);
			// 1000 + 84.75 = 1084.75 net, 180 + 15.25 = 195.25 VAT, and 1180 + 100 = 1280 gross.
			Assert.Equal(1084.75, NdsHelper.CalculateDocumentSum(items), 2);
			Assert.Equal(195.25, NdsHelper.CalculateDocumentSumNDS(items), 2);
			Assert.Equal(1280, NdsHelper.CalculateDocumentSumWithNDS(items), 2);
		}
	}
}

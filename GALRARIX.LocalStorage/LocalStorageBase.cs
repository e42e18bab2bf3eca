using System;
using System.Linq;
using SQLite;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// Base class for local storages of one model.
	/// Contains an access to a connection to a concrete Db (use others if need to deal with another models)
	/// </summary>
	public class LocalStorageBase<T> : ILocalStorageBase, IDisposable where T : class
	{
		/// <summary>
		/// Each instance holds one pooled connection until Dispose; an instance that is not
		/// disposed keeps its pool slot forever.
		/// </summary>
		protected SQLiteConnection _connection = null;
		static bool _initialized = false;
		static object _lock_object = new object();

		
		/// <summary>
		/// Initializes the storage object (acquires a connection from the pool)
		/// </summary>
		public LocalStorageBase ()
		{
			// Init returns at once after the first call unless the mode has changed.
			SqliteConnectionPool.Init();
			

			_connection = SqliteConnectionPool.AcquireConnection();
		}

		/// <summary>
		/// The entity type given by the storages is the model type T.
		/// </summary>
		public LocalStorageBase (Type entityType) : this()
		{
		}
		
		public void Dispose ()
		{
			SqliteConnectionPool.ReleaseConnection(_connection);
		}

		#region ILocalStorageBase implementation

		public virtual void ClearStorage ()
		{
			_connection.DeleteAll<T>();
		}

		#endregion
	}
}

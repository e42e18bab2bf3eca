using System;
using System.Linq;
using GALRARIX.CommonClasses;

namespace GALRARIX.LocalStorage
{
	public abstract class SingleEntityStorage<EntityType> : LocalStorageBase<EntityType> where EntityType : class, new()
	{
		/// <summary>
		/// The static fields belong to each closed generic type, so every entity type has its own
		/// row key and cached value; -1 means not yet loaded.
		/// </summary>
		protected static int pkey = -1;
		static object _lock_object = new object();
		protected static EntityType value = null;
		static bool _in_memory;
		static int _generation;
		
		protected abstract EntityType GetDefault ();
		
		protected delegate EntityType FetchDataEventHandler (EntityType val);
		protected event FetchDataEventHandler OnFetchData;
		
		
		/// <summary>
		/// Initializes the storage
		/// </summary>
		/// <param name="StoreInMemory">If set to <c>true</c> stores in memory.</param>
		public SingleEntityStorage (bool StoreInMemory = true) : base()
		{
			// This static flag is shared, so the last constructed instance decides caching for
			// every instance of the entity type.
			_in_memory = StoreInMemory;

			// After the pool was rebuilt on another file (demo mode on or off) the remembered row
			// belongs to the old file, so it is read again.
			lock (_lock_object) {
				if (_generation != SqliteConnectionPool.Generation) {
					pkey = -1;
					value = null;
					_generation = SqliteConnectionPool.Generation;
				}
			}
		}
		
		protected bool HasValue()
		{
			if (pkey != -1)
				return true;
			else
			{
				var rows = _connection.Table<EntityType>();
				return rows.Count() != 0;
			}
		}
		
		
		private void AddDefault ()
		{
			var def = GetDefault();
			if (_in_memory)
				value = def;
			
			_connection.Insert(def);
			pkey = getId(def);
		}

		
		private void Init ()
		{
			lock (_lock_object) {
				if (pkey == -1) {
					var data = _connection.Table<EntityType>();
					
					if (data.Count() == 0) {
						AddDefault ();
					} else if (data.Count () > 1) {
						// Delete all, new will be added
						_connection.DeleteAll<EntityType>();
						AddDefault ();
					} else {
						pkey = getId (data.ElementAt (0));  
					}
				}
			}
		}

		

		/// <summary>
		/// Sets the value to the generic object
		/// </summary>
		/// <param name="value">Value.</param>
		public void Set (EntityType value)
		{
			if (pkey == -1)
				Init ();
			
			lock (_lock_object) {
				if (_in_memory)
					SingleEntityStorage<EntityType>.value = value;
				
				
				// Set always overwrites the single row by forcing its key.
				setId (value, pkey);
				_connection.Update (value);
				
			}
		}

		/// <summary>
		/// Sets the Id item of our generic object
		/// </summary>
		/// <param name="o">The generic object.</param>
		/// <param name="id">Id.</param>
		private void setId (object o, int id)
		{
            bool found = false;
			foreach (var pinfo in o.GetType ().GetProperties()) {
				if (pinfo.Name == "Id" || pinfo.Name == "id") {
					// Set and get the Id property by reflection, which requires an int Id or id
					// property.
					pinfo.SetValue (o, id, null);
					found = true;
					break;
				}
			}
			
			if (!found)
				throw new ArgumentException ("The object of type " + o.GetType ().Name + " does not contain an Id property", "o");
		}

		/// <summary>
		/// Gets the Id item of our generic object
		/// </summary>
		/// <returns>The identifier.</returns>
		/// <param name="o">The generic object.</param>
		private int getId (object o)
		{
			foreach (var pinfo in o.GetType ().GetProperties()) {
				if (pinfo.Name == "Id" || pinfo.Name == "id") {
					return (int)pinfo.GetValue (o, null);
				}
			}
			
			throw new ArgumentException ("The object of type " + o.GetType ().Name + " does not contain an Id property", "o");
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>The value.</returns>
		public EntityType Get ()
		{
			if (pkey == -1)
				Init ();
			
			// When a cached value exists, OnFetchData is not called.
			if (_in_memory && value != null)
				return value;
			
			EntityType result;
			lock (_lock_object) {         
				result = _connection.Find<EntityType>(pkey);
				if (_in_memory)
					SingleEntityStorage<EntityType>.value = result;
				
			}
			
			if (OnFetchData != null)
				return OnFetchData (result);
			else 
				return result;
			
		}


		public void Reset ()
		{
			if (pkey == -1) {
				Init ();
			} 

			Set (GetDefault ());
		}
		
		#region ILocalStorageBase implementation

		public override void ClearStorage ()
		{
			lock (_lock_object) {
				base.ClearStorage ();

				// Resetting the key makes the next access reload or recreate the default row.
				value = null;
				pkey = -1;
			}
		}
		#endregion
	}
}

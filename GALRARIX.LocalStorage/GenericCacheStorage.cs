/*
 * Stores serialized byte payloads in the shared GenericCacheEntity table, keyed by an integer type
 * code, a remote id and a parent id. Each instance borrows one pooled connection through the base
 * constructor. Callers write rows one at a time or in a batch. They read rows back by type and
 * parent, optionally narrowed to a list of remote ids, and delete rows by remote id or by parent.
 * ClearStorage empties the table except for two type codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALRARIX.CommonClasses;

namespace GALRARIX.LocalStorage
{
	public class GenericCacheStorage : LocalStorageBase<GenericCacheEntity>
	{
		/// <summary>
		/// Input item for AddList: Data becomes Serialized, Id becomes RemoteId, and ParentId is
		/// copied as is.
		/// </summary>
		public class SerializedDataWithId
		{
			public byte[] Data;
			public long Id;
			public long ParentId;
		}
		
		public GenericCacheStorage () : base ()
		{
		}

		#region Additional interface
		
		/// <summary>
		/// True when at least one row of any type exists. On an empty table FirstOrDefault gives
		/// null, so the result is false.
		/// </summary>
		public bool HaveData ()
		{
			return _connection.Table<GenericCacheEntity>().FirstOrDefault() != null;
		}

		public void AddList(GenericEntityType type, List<SerializedDataWithId> objects)
		{
			var toAdd = new List<GenericCacheEntity> ();

			foreach (var item in objects) {
				var entity = new GenericCacheEntity ();
				entity.Type = type.ToInt ();
				entity.Serialized = item.Data;
				entity.RemoteId = item.Id;
				entity.ParentId = item.ParentId;

				toAdd.Add (entity);
			}
			
			// The inserts run inside one explicit transaction, so the whole batch is committed
			// together. An empty list still begins and commits a transaction.
			_connection.BeginTransaction();
			_connection.InsertAll(toAdd);
			_connection.Commit();
		}

		/// <summary>
		/// Storages the data.
		/// </summary>
		/// <returns>The stored entry.</returns>
		/// <param name="type">Type.</param>
		/// <param name="id">Identifier.</param>
		/// <param name="data">Data.</param>
		public GenericCacheEntity AddEntry (GenericEntityType type, long id, byte[] data)
		{
			// Parent id 0 is the same default that GetList uses when no parent is passed, so
			// entries added here show up in GetList(type).
			return AddEntry (type, id, 0, data);
		}
		
		/// <summary>
		/// Storages the data.
		/// </summary>
		/// <returns>The stored entry.</returns>
		/// <param name="type">Type.</param>
		/// <param name="remoteId">Remote identifier.</param>
		/// <param name="parentId">RemoteParent identifier.</param>
		/// <param name="data">Data.</param>
		public GenericCacheEntity AddEntry (GenericEntityType type, long remoteId, long parentId, byte[] data)
		{
			var entity = new GenericCacheEntity ();
			entity.Type = type.ToInt ();
			entity.Serialized = data;
			entity.RemoteId = remoteId;
			entity.ParentId = parentId;

			// sqlite-net Insert returns the row count and writes the new auto-increment key into Id.
			_connection.Insert (entity);

			return entity;
		}

		public void Update (GenericCacheEntity entity)
		{
			_connection.Update (entity);
		}

		/// <summary>
		/// The ref does not change the caller's reference: Insert works on the same object the
		/// caller holds.
		/// </summary>
		public void Insert (ref GenericCacheEntity entity)
		{
			_connection.Insert (entity);
		}
		
		public void Delete (GenericEntityType type, long remoteId)
		{
			_connection.Execute ("delete from GenericCacheEntity where Type = ? and RemoteId = ?", type.ToInt (), remoteId);
		}


		/// <summary>
		/// Deletes for type.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="parentId">RemoteParent ID.</param>
		public void DeleteForType(GenericEntityType type, long parentId)
		{
			_connection.Execute ("delete from GenericCacheEntity where Type = ? and ParentId = ?", type.ToInt (), parentId);
		}
		
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="type">Type.</param>
		/// <param name="remoteId">Remote  Identifier.</param>
		/// <param name="parentId">RemoteParent Identifier.</param>
		public GenericCacheEntity GetValue (GenericEntityType type, long remoteId, long parentId)
		{
			var targets = _connection.Query<GenericCacheEntity> ("Select * from GenericCacheEntity where Type = ? and RemoteId = ? and ParentId = ?", type.ToInt (), remoteId, parentId);
			
			// If several rows share type, remote id and parent id, only the first is returned; no
			// match gives null.
			if (targets.Any ())
				return targets [0];
			else
				return null;
		}

		public List<GenericCacheEntity> GetList (GenericEntityType type, List<long> ids, long parentId)
		{
			// The id list is placed into the statement text through ToCommaString, while type and
			// parent are bound as parameters.
			return _connection.Query<GenericCacheEntity> ("Select * from GenericCacheEntity where Type = ? and ParentId = ? and RemoteId in (" + ids.ToCommaString() +  ")", type.ToInt (), parentId);
		}

		public List<GenericCacheEntity> GetList (GenericEntityType type, long parentId = 0)
		{
			return _connection.Query<GenericCacheEntity> ("Select * from GenericCacheEntity where Type = ? and ParentId = ?", type.ToInt (), parentId);
		}
		
		#endregion
		/// <summary>
		/// Replaces the base DeleteAll so that rows with type codes 4 and 5 survive a clear.
		/// </summary>
		public override void ClearStorage ()
		{
			_connection.Execute ("delete from GenericCacheEntity where Type not in (4, 5)");
		}
	}
}

/*
 * Rows of a SQLite cache table, also protobuf-serializable, each holding an opaque byte payload
 * keyed by remote id, type and parent id.
 */
using System;


namespace GALRARIX.LocalStorage
{
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
	public class GenericCacheEntity
	{
		[SQLite.PrimaryKey]
		[SQLite.AutoIncrement]
		public int Id { get; set; }

		/// <summary>
		/// RemoteId, Type and ParentId are unique together, so one remote id may recur under
		/// another type or parent.
		/// </summary>
		[SQLite.Indexed(Name = "GenericCacheEntity_IdTypeParent", Order = 1, Unique = true)]
		public Int64 RemoteId { get; set; }

	    [SQLite.Indexed(Name = "GenericCacheEntity_IdTypeParent", Order = 2, Unique = true)]
		[SQLite.Indexed(Name = "GenericCacheEntity_TypeParent", Order = 1, Unique = false)]
        [SQLite.Indexed(Name = "GenericCacheEntity_Type", Order = 1, Unique = false)]
        public int Type { get; set; }

		/// <summary>
		/// Type then ParentId also form a non-unique index for lookups by type and parent.
		/// </summary>
		[SQLite.Indexed(Name = "GenericCacheEntity_TypeParent", Order = 2, Unique = false)]
		[SQLite.Indexed(Name = "GenericCacheEntity_IdTypeParent", Order = 3, Unique = true)]
		public Int64 ParentId { get; set; }

		public byte[] Serialized { get; set; }
	}
}

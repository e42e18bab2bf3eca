using System;
using SQLite;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// Hash of one list slice (type, sorting, item status, parent) with its item count and last
	/// refresh time.
	/// </summary>
	public class HashEntity
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public int Type { get; set; }

		public int Sorting { get; set; }

		public int ItemStatus { get; set; }

		public int ParentId { get; set; }

		public string Hash { get; set; }

		/// <summary>
		/// Holds HashInfo.TotalItems.
		/// </summary>
		public int TotalPages { get; set; }

		public DateTime LastUpdate { get; set; }
	}
}

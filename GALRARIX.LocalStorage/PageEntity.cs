using System;
using SQLite;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// One cached page: the serialized list of item ids for type, sorting, item status, page and
	/// parent.
	/// </summary>
	public class PageEntity
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public int Type { get; set; }

		public int Sorting { get; set; }

		public int ItemStatus { get; set; }

		public int Page { get; set; }

		public long ParentId { get; set; }

		public byte[] Serialized { get; set; }
	}
}

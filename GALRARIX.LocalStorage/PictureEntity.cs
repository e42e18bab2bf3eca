using System;
using SQLite;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// A downloaded picture: its URL and the local file holding it.
	/// </summary>
	public class PictureEntity
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public string Url { get; set; }

		public string Path { get; set; }
	}
}

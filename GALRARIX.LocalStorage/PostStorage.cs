/*
 * Stores message posts locally and reads them per chat, by server post id, as a count, or as a
 * page ordered newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using SQLite;

namespace GALRARIX.LocalStorage
{
	public class PostStorage : LocalStorageBase<PostEntity>
	{
		public PostStorage ()
			: base(typeof(PostEntity))
		{

		}

		public List<PostEntity> GetAll(int chatId)
		{
			return _connection.Query<PostEntity>("Select * from "+typeof(PostEntity).Name+" where ChatId = ?", chatId);
		}
			
		/// <summary>
		/// Stored posts with the given server post ids.
		/// </summary>
		public List<PostEntity> GetAll(IEnumerable<int> postIds)
		{
			// The ids are materialised once, so the placeholder count and the bound parameters
			// come from the same array even if postIds is a lazy sequence.
			var ids = postIds.Cast<object>().ToArray();
			return _connection.Query<PostEntity>("Select * from "+typeof(PostEntity).Name+" where PostId in ("+string.Join(",", ids.Select(id => "?"))+")", ids);
		}

		public List<PostEntity> GetRange(int chatId, int start, int count)
		{
			List<PostEntity> list = null;

			list = _connection.Query<PostEntity>("Select * from " + typeof (PostEntity).Name +" where ChatId = ? order by Date desc", chatId);

			if (!list.Any () || start >= list.Count)
				return new List<PostEntity>();

			int remaining = list.Count - start;
			// Paging happens in memory after loading all posts of the chat by descending Date;
			// with 3 posts, start 1 and count 10, the two older posts are returned.
			return list.GetRange (start, ((count > remaining) ? remaining : count));
		}

		public int GetPostsCount (int chatId)
		{
			return _connection.ExecuteScalar<int>("Select count(*) from "+typeof(PostEntity).Name+" where ChatId = ?", chatId);
		}

		public void Add (PostEntity entity)
		{
			_connection.Insert (entity);
		}

		public void AddAll (IEnumerable<PostEntity> list)
		{
			_connection.InsertAll (list);
		}

		public void DeleteAll ()
		{
			// Removes the posts of every chat, not just one.
			_connection.DeleteAll<PostEntity> ();
		}

		public override void ClearStorage()
		{
			base.ClearStorage();
		}
	}
}

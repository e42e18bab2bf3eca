/*
 * Stores chat rows locally, looks them up by chat id, updates them, and pages through them with
 * the most recent activity first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using SQLite;

namespace GALRARIX.LocalStorage
{
	public class ChatStorage : LocalStorageBase<ChatEntity>
	{
		public ChatStorage ()
			: base(typeof(ChatEntity))
		{

		}

		public List<ChatEntity> GetAll()
		{
			return _connection.Query<ChatEntity>("Select * from "+typeof(ChatEntity).Name);
		}

		/// <summary>
		/// Stored chats with the given chat (ticket) ids.
		/// </summary>
		public List<ChatEntity> GetAll(int[] chatIds)
		{
			return _connection.Query<ChatEntity>("Select * from "+typeof(ChatEntity).Name+" where ChatId in ("+string.Join(",", chatIds.Select(id => "?"))+")", chatIds.Cast<object>().ToArray());
		}

		public ChatEntity Get(int chatId)
		{
			List<ChatEntity> list = null;

			list=_connection.Query<ChatEntity>("Select * from "+typeof(ChatEntity).Name+" where ChatId = ?", chatId);

			// Null is returned both when no row matches and when the chat id matches more than one
			// row.
			return list.Count==1?list[0]:null;
		}

		public List<ChatEntity> GetRange(int start, int count)
		{
			List<ChatEntity> list = null;

			// The whole table is loaded and sorted here, and paging is done in memory afterwards.
			list = _connection.Query<ChatEntity>("Select * from " + typeof (ChatEntity).Name +" order by LastActivityDate desc");

			if (!list.Any () || start >= list.Count)
				return new List<ChatEntity>();

			int remaining = list.Count - start;
			// The count is cut to what is left after start: with 10 chats, start 8 and count 5,
			// two chats are returned; a negative start or count makes List.GetRange throw.
			return list.GetRange (start, ((count > remaining) ? remaining : count));
		}


		public void Add (ChatEntity entity)
		{
			_connection.Insert (entity);
		}

		public void AddAll (List<ChatEntity> list)
		{
			_connection.InsertAll (list);
		}


		public void Update (ChatEntity entity)
		{
			_connection.Update (entity);
		}

		public override void ClearStorage()
		{
			base.ClearStorage();
		}
	}
}

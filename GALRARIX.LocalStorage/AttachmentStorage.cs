/*
 * Reads and writes attachment rows in the local SQLite database through the inherited connection,
 * filtering by chat or by post, and inserts them singly or in bulk. Each query names the table by
 * the entity class name.
 */
using System.Collections.Generic;
using System.Linq;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using SQLite;

namespace GALRARIX.LocalStorage
{
	public class AttachmentStorage : LocalStorageBase<AttachmentEntity>
	{
		public AttachmentStorage ()
			: base(typeof(AttachmentEntity))
		{

		}

		public List<AttachmentEntity> GetAll()
		{
			return _connection.Query<AttachmentEntity>("Select * from "+typeof(AttachmentEntity).Name);
		}

		public List<AttachmentEntity> GetAll(int chatId)
		{
			return _connection.Query<AttachmentEntity>("Select * from "+typeof(AttachmentEntity).Name+" where ChatId = ?", chatId);
		}
			
		/// <summary>
		/// Attachments of the given posts.
		/// </summary>
		public List<AttachmentEntity> GetAll(int[] postIds)
		{
			// One ? placeholder is emitted per id and the ids are bound as parameters, so both
			// come from the same array; for ids {4, 9} the SQL ends with "in (?,?)".
			return _connection.Query<AttachmentEntity>("Select * from "+typeof(AttachmentEntity).Name+" where PostId in ("+string.Join(",", postIds.Select(id => "?"))+")", postIds.Cast<object>().ToArray());
		}

		List<AttachmentEntity> GetForPost (int postId)
		{
			return _connection.Query<AttachmentEntity>("Select * from "+typeof(AttachmentEntity).Name+" where PostId = ?", postId);
		}

		public void Add (AttachmentEntity entity)
		{
			_connection.Insert (entity);
		}

		public void AddAll (IEnumerable<AttachmentEntity> list)
		{
			_connection.InsertAll (list);
		}

		public override void ClearStorage()
		{
			base.ClearStorage();
		}
	}
}

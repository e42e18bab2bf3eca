/*
 * Maps a helpdesk chat between the KayakoChatInfo model and a local SQLite row: Create copies the
 * model into a new row, and ToKayakoChat copies a row back into a model.
 */
using System;
using EventsAndModels;
using SQLite;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// A support chat (helpdesk ticket) kept locally. Id is the local row key, ChatId the ticket id.
	/// </summary>
	public class ChatEntity
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public int ChatId { get; set; }

		public int CreatorId { get; set; }

		public string CreatorFullName { get; set; }

		public string Subject { get; set; }

		public string Status { get; set; }

		public DateTime LastActivityDate { get; set; }

		public int PostsCount { get; set; }

		/// <summary>
		/// Create leaves Id at 0, so SQLite assigns it on insert as an AutoIncrement key;
		/// PostsCount is not set and stays 0.
		/// </summary>
		public static ChatEntity Create(KayakoChatInfo chat)
		{
			return new ChatEntity
			{
				ChatId = chat.Id,
				CreatorId = chat.CreatorId,
				CreatorFullName = chat.CreatorFullName,
				Subject = chat.Subject,
				Status = chat.Status,
				LastActivityDate = chat.LastActivityDate
			};
		}

		/// <summary>
		/// Only the model fields come back: the local Id and PostsCount are dropped, and ChatId
		/// becomes the model's Id.
		/// </summary>
		public KayakoChatInfo ToKayakoChat()
		{
			return new KayakoChatInfo
			{
				Id = ChatId,
				CreatorId = CreatorId,
				CreatorFullName = CreatorFullName,
				Subject = Subject,
				Status = Status,
				LastActivityDate = LastActivityDate
			};
		}
	}
}

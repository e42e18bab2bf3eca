/*
 * Maps a helpdesk post between the KayakoPost model and a local SQLite row, with the attachments
 * kept in rows of their own. Create stores a post under the chat id it is given. ToKayakoPost
 * rebuilds the model from a row plus the attachment rows the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventsAndModels;
using SQLite;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// A post of a support chat kept locally. Id is the local row key, PostId the server's post id.
	/// </summary>
	public class PostEntity
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public int ChatId { get; set; }

		public int PostId { get; set; }

		public int CreatorId { get; set; }

		public string CreatorFullName { get; set; }

		public string Content { get; set; }

		public DateTime Date { get; set; }

		public bool IsAnswer { get; set; }

		public static PostEntity Create(KayakoPost post, int chatId)
		{
			return new PostEntity
			{
				ChatId = chatId,
				PostId = post.Id,
				CreatorId = post.CreatorId,
				CreatorFullName = post.CreatorFullName,
				Content = post.Content,
				Date = post.Date,
				IsAnswer = post.isAnswer
			};
		}

		/// <summary>
		/// Copies every attachment it is given without checking PostId, so the caller must pick the
		/// rows for this post; a null sequence makes Select throw.
		/// </summary>
		public KayakoPost ToKayakoPost(IEnumerable<AttachmentEntity> attachments)
		{
			return new KayakoPost
			{
				Id = PostId,
				CreatorId = CreatorId,
				CreatorFullName = CreatorFullName,
				Content = Content,
				Date = Date,
				isAnswer = IsAnswer,
				Attachments = attachments.Select(a => new KayakoAttachment { URL = a.Path, FileType = a.FileType, PostId = a.PostId }).ToList()
			};
		}
	}
}

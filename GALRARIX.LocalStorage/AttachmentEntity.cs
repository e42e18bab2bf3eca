using System;
using EventsAndModels;
using SQLite;

namespace GALRARIX.LocalStorage
{
	/// <summary>
	/// An attachment of a support-chat post; Path is the local file holding it.
	/// </summary>
	public class AttachmentEntity
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public int ChatId { get; set; }

		public int PostId { get; set; }

		public string Path { get; set; }

		public string FileType { get; set; }

		public static AttachmentEntity Create(KayakoAttachment attachment, int chatId)
		{
			return new AttachmentEntity
			{
				ChatId = chatId,
				PostId = attachment.PostId,
				Path = attachment.URL,
				FileType = attachment.FileType
			};
		}
	}
}

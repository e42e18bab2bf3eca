/*
 * Uploads a local file to a Kayako ticket, or to one post of it, then caches a copy locally and
 * answers the UI. DoWorkAsync loads settings, creates the manager kept in km, checks
 * authentication, reads the file as Base64 and calls CreateAttachment. CacheAttachment then uses
 * the same km and the returned id to download the attachment again and store its file and record.
 * The reply goes out only after caching succeeds, so a failure there reaches the UI as an error
 * instead.
 */
using Kayako;
using Miretra.Logger;

using GALRARIX.ServiceFacade;
using GALRARIX.CommonClasses;
using GALRARIX.LocalStorage;

using EventsAndModels;

using System.Threading.Tasks;
using System;
using System.IO;
using System.Collections.Generic;

namespace GALRARIX.BusinessLogics
{
	public class CreateKayakoAttachmentController : ControllerBase, IJobController
	{
		#region properties

		/// <summary>
		/// Created afresh by each DoWorkAsync call; CacheAttachment relies on it being set before
		/// it runs.
		/// </summary>
		private KayakoManager km;

		#endregion

		#region Controller Implementation
		public CreateKayakoAttachmentController(): base()
		{}

		protected async override Task DoWorkAsync(object [] oModel)
		{
			try
			{
				Console.WriteLine("***get settings controller***");
				KayakoUsersController.SetKayakoSettings();
			}
			catch (Exception ex)
			{
				Console.WriteLine("Kayako login error: ");
				// Settings failures here get the upload-specific error id, unlike the generic id
				// used by the catch below.
				throw new ServerErrorException ("", ErrorIdStorage.INTERNET_CONNECTION_PROBLEMS_ON_UPLOAD_FILE,
					"Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.", ex);
			}
		
			try
			{
				km = new KayakoManager();
				//
				// Get model
				//
				ModelCreateKayakoAttachment model = GetModel<ModelCreateKayakoAttachment>(oModel);
		
				Console.WriteLine("Enforce Authenticate");
				EnforceAuthenticated();

				Console.WriteLine ("before - path: " + model.Attachment.URL + "attr: " +  File.GetAttributes (model.Attachment.URL));
				// Clears any read-only or other attributes on the user's file before it is opened
				// for reading.
				File.SetAttributes(model.Attachment.URL, FileAttributes.Normal);
				Console.WriteLine ("after - path: " + model.Attachment.URL + "attr: " +  File.GetAttributes (model.Attachment.URL));
				using (Stream ins = File.Open (model.Attachment.URL, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					string base64str = ToBase64_NoBreaks (ins);
					// Only '+' is percent-escaped to its %2B form; '/' and '=' are passed on
					// unchanged.
					base64str = base64str.Replace ("+", "%2B");
					// A null PostId attaches the file to the ticket itself; otherwise the file
					// goes to that post.
					if(model.Attachment.PostId != null)
					{
						model.AttachmentId = km.CreateAttachment (model.Attachment.TicketId, model.Attachment.PostId.Value, model.Attachment.FileName, base64str);
					}
					else
					{
						model.AttachmentId =km.CreateAttachment (model.Attachment.TicketId, model.Attachment.FileName, base64str);
					}
				}
				CacheAttachment (model.Attachment, model.AttachmentId);

				if (DemoMode())
				{
					//
					// We do not work with a server.
					//
				}
				else
				{
				}
				//
				// Make debug dump.
				//
				DebugDumpModelInfo(model);
				//
				// Send reply to UI
				//
				ReplyToUI(model);
			}
			catch(Exception ex) when (!(ex is NotAuthorizedException))
			{
				LogManager.AddLogRecord("Create kayako attachment error" + ex, Log.LogLevel.ERROR);
				Console.WriteLine("Create Kayako attachment error: " + ex.Message);
				throw new ServerErrorException ("", ErrorIdStorage.INTERNET_CONNECTION_PROBLEMS,
					"Не удалось подключиться к серверу. Нам очень жаль. Попробуйте позже.");
			}

			return;
		}

		/// <summary>
		/// Records the attachment as the server now holds it. A missing PostId is stored as 0, and
		/// the file is saved in the temporary folder under a name from
		/// GetKayakoChatController.NameGenarator.
		/// </summary>
		private void CacheAttachment(NewKayakoAttachment attachment, int AttachmentId)
		{
			//get deatils
			KayakoAttachment att = new KayakoAttachment()
			{
				FileType = attachment.FileType,
				PostId = attachment.PostId ?? 0
			};
			

			// The contents are downloaded again from the server and saved from that copy, in a
			// file of the chat's own as for the attachments read from the server: the user's file
			// stays as it is, and a sign-in deletes only the chat's files.
			var info = km.GetAttachment(attachment.TicketId, AttachmentId);
			att.URL = Path.Combine(Path.GetTempPath(), GetKayakoChatController.NameGenarator(info));

			//save file

			GetKayakoChatController.SaveAttachment(att, info.Contents);
			
			List<AttachmentEntity> ents = new List<AttachmentEntity>();
			
			ents.Add(AttachmentEntity.Create(att, attachment.TicketId));

			//save description
			using (AttachmentStorage st = new AttachmentStorage())
			{
				st.AddAll(ents);
			}
		}


		/// <summary>
		/// Reads the whole stream into one buffer sized by stream.Length, so the stream must report
		/// its length and hold under 2 GB; ReadExactly throws if fewer bytes arrive. The stream is
		/// also closed here. Base64FormattingOptions.None adds no line breaks, so a 3-byte input
		/// gives exactly 4 characters.
		/// </summary>
		public static string ToBase64_NoBreaks(Stream stream)
		{
			byte[] bytes = new Byte[stream.Length];
			stream.ReadExactly(bytes, 0, (int)stream.Length);
			stream.Close();
			return Convert.ToBase64String(bytes, 0, bytes.Length, Base64FormattingOptions.None);
		}

		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutCreateKayakoAttachment>(item.Parameters[0], exception);
		}
		#endregion
	}
}

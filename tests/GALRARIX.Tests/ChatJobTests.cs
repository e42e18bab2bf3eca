/*
 * Exercises the support chat jobs against the helpdesk of App.Service on server accounts, turning
 * the paid chat option on or off on the service side. Helpers create chats and posts through
 * App.Ok and return their positive ids. Replies tags one request, posts it and collects every
 * reply with that tag until a chosen one arrives, so the tests can see a cached answer arrive
 * before the server's. A chat that has been opened keeps polling until Stop posts the same request
 * with stopTimer -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EventsAndModels;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>
	/// The support chat jobs (J34) on the helpdesk of the server stand-in, whose address and keys
	/// reach the app in the configuration's ChatConfig.
	/// </summary>
	public class ChatJobTests
	{
		/// <summary>A fresh server account whose firm has the paid chat.</summary>
		static string SignInPaid()
		{
			string user = App.SignInServer();
			App.Service.SetChatEnabled(user, true);
			return user;
		}

		static int NewChat(string subject, string content = "Помогите")
		{
			int id = App.Ok(new ModelCreateKayakoChat { Chat = new NewKayakoChat { Subject = subject, Content = content } }).ChatId;
			// Ids of created chats and posts must be positive.
			Assert.True(id > 0);
			return id;
		}

		static int NewPost(int chatId, string content)
		{
			int id = App.Ok(new ModelCreateKayakoPost { Post = new NewKayakoPost { TicketId = chatId, Subject = "", Content = content } }).PostId;
			Assert.True(id > 0);
			return id;
		}

		/// <summary>The replies to one request, up to the one that <paramref name="last"/> accepts.</summary>
		static List<T> Replies<T>(T model, Func<T, bool> last) where T : class
		{
			string tag = Guid.NewGuid().ToString("N");
			// The tag is set through reflection because each model has a requestHeader field. The
			// listener, opened before posting, then picks out only this request's replies.
			typeof(T).GetField("requestHeader").SetValue(model, new RequestHeader { Tag = tag });
			var all = new List<T>();
			using (var replies = new App.Replies<T>())
			{
				App.Post(typeof(T).Name, App.Bytes(model));
				// This loop has no end condition; it leaves through return once last accepts a
				// reply. A null reply or a nonzero error code fails the test.
				for (T reply = replies.Next(tag); ; reply = replies.Next(tag))
				{
					Assert.NotNull(reply);
					Assert.Equal(0, App.Response(reply).errorCode);
					all.Add(reply);
					if (last(reply))
						return all;
				}
			}
		}

		/// <summary>Stops the chat's polling; this request has no reply.</summary>
		static void Stop(int chatId)
		{
			// Sent with Post rather than Send, since nothing answers it.
			App.Post(nameof(ModelGetKayakoChat), App.Bytes(new ModelGetKayakoChat { requestHeader = new RequestHeader { Tag = "stop" }, chatId = chatId, stopTimer = -1 }));
		}

		[Fact]
		public void SettingsJobAnswersThroughItsErrorPath()
		{
			App.SignInServer();
			// The expected server error code is checked as a plain number.
			Assert.Equal(1400, App.Response(App.Send(new ModelGetKayakoSettings())).ServerErrorCode);
		}

		[Fact]
		public void ChatNeedsThePaidOptionOrAHelpdeskUser()
		{
			string user = App.SignInServer();
			// Without the paid option, both listing and creating chats fail.
			Assert.Equal(1400, App.Response(App.Send(new ModelGetKayakoChats())).ServerErrorCode);
			Assert.Equal(1401, App.Response(App.Send(new ModelCreateKayakoChat { Chat = new NewKayakoChat { Subject = "a", Content = "b" } })).ServerErrorCode);

			App.Service.SetChatEnabled(user, true);
			NewChat("Оплачено");
			// Unpaid again: the helpdesk user made while paid still lets the login in.
			App.Service.SetChatEnabled(user, false);
			// App.Init and a new sign-in show that access now rests on the helpdesk user made
			// earlier.
			App.Init();
			App.Ok(new ModelAuthenticate { UserName = user, Password = "secret" });
			Assert.Single(App.Ok(new ModelGetKayakoChats()).Items);
		}

		[Fact]
		public void CreateChatJob()
		{
			SignInPaid();
			Assert.NotEqual(NewChat("Первый"), NewChat("Второй"));
			Assert.Equal(1401, App.Response(App.Send(new ModelCreateKayakoChat { Chat = new NewKayakoChat { Subject = "", Content = "без темы" } })).ServerErrorCode);
		}

		[Fact]
		public void GetChatsJobAnswersFromCacheThenServerAndFilters()
		{
			string user = SignInPaid();
			int first = NewChat("Счёт \"Ромашка\" & Co");
			int second = NewChat("Накладная");

			// A new account has nothing cached, so the first list comes from the server alone,
			// newest chat first.
			var fresh = Replies(new ModelGetKayakoChats(), r => r.FromServer);
			Assert.Single(fresh);
			Assert.Equal(new[] { second, first }, fresh[0].Items.Select(c => c.Id));
			Assert.All(fresh[0].Items, c => { Assert.Equal(user, c.CreatorFullName); Assert.Equal("Open", c.Status); });

			// Asked again, the cached list of 2 comes first and the server's reply after it.
			var again = Replies(new ModelGetKayakoChats(), r => r.FromServer);
			Assert.Equal(2, again.Count);
			Assert.Equal(2, again[0].Count);
			Assert.False(again[0].FromServer);

			// Skipping one chat and taking one gives the older chat.
			var page = Replies(new ModelGetKayakoChats { startReq = 1, countReq = 1 }, r => r.FromServer).Last();
			Assert.Equal(first, page.Items.Single().Id);

			// A filtered request is answered by the server, and the match ignores case. The quote
			// and ampersand in the subject come back as sent.
			var found = App.Ok(new ModelGetKayakoChats { TextFilter = "ромашка" });
			Assert.True(found.FromServer);
			Assert.Equal("Счёт \"Ромашка\" & Co", found.Items.Single().Subject);
		}

		[Fact]
		public void CreatePostJob()
		{
			SignInPaid();
			int chat = NewChat("Вопрос");
			Assert.NotEqual(NewPost(chat, "Ещё вопрос"), NewPost(chat, "И ещё"));
			Assert.Equal(1401, App.Response(App.Send(new ModelCreateKayakoPost { Post = new NewKayakoPost { TicketId = 999999, Content = "в никуда" } })).ServerErrorCode);
		}

		[Fact]
		public void CreateAttachmentJobSendsAndKeepsTheFile()
		{
			string user = SignInPaid();
			int chat = NewChat("Скан");
			int post = NewPost(chat, "Прикладываю");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
			byte[] bytes = { 0x89, 0x50, 0x4E, 0x47, 0xFB, 0xFF, 0x3E };   // base64 with '+' and '/'
			File.WriteAllBytes(file, bytes);

			var sent = App.Ok(new ModelCreateKayakoAttachment { Attachment = new NewKayakoAttachment { TicketId = chat, PostId = post, URL = file, FileName = "scan.png", FileType = "image/png" } });
			Assert.True(sent.AttachmentId > 0);
			// Sending leaves the user's file unchanged.
			Assert.Equal(bytes, File.ReadAllBytes(file));
			// Without a post the file comes with a new post of its own.
			Assert.True(App.Ok(new ModelCreateKayakoAttachment { Attachment = new NewKayakoAttachment { TicketId = chat, URL = file, FileName = "scan2.png" } }).AttachmentId > sent.AttachmentId);
			// A path that does not exist makes the attachment job fail.
			Assert.Equal(1401, App.Response(App.Send(new ModelCreateKayakoAttachment { Attachment = new NewKayakoAttachment { TicketId = chat, URL = file + ".none", FileName = "x.png" } })).ServerErrorCode);

			var posts = App.Ok(new ModelGetKayakoChat { chatId = chat, TextFilter = "scan" }).Items;
			var attachment = posts.Single().Attachments.Single();
			Assert.Equal("image/png", attachment.FileType);
			// The file named in the attachment's URL holds the same bytes that were sent.
			Assert.Equal(bytes, File.ReadAllBytes(attachment.URL));
			var withFile = App.Ok(new ModelGetKayakoChat { chatId = chat, TextFilter = "Прикладываю" }).Items.Single();
			Assert.Equal(post, withFile.Attachments.Single().PostId);
			// A sign-in deletes the chat's files, not the user's own.
			App.Ok(new ModelAuthenticate { UserName = user, Password = "secret" });
			Assert.Equal(bytes, File.ReadAllBytes(file));
		}

		[Fact]
		public void GetChatJobAnswersFromCacheThenServerAndPolls()
		{
			SignInPaid();
			int chat = NewChat("Тема <важно>", "Первое");
			// The first opening has nothing cached, so its only reply comes from the server.
			var open = Replies(new ModelGetKayakoChat { chatId = chat }, r => r.FromServer).Single();
			Assert.Equal("Первое", open.Items.Single().Content);
			Assert.Equal("Тема <важно>", open.ChatSubject);
			Stop(chat);

			NewPost(chat, "Второе");
			Replies(new ModelGetKayakoChats(), r => r.FromServer);
			App.Service.HelpdeskReply(chat, "Агент", "Ответ");
			// Opening again: the cached posts first, then the poller brings the new one.
			var polled = Replies(new ModelGetKayakoChat { chatId = chat }, r => r.FromServer && r.Items != null && r.Items.Any(p => p.isAnswer));
			// The first reply holds the two posts already known; the last holds only the agent's
			// answer.
			Assert.Equal(2, polled[0].Items.Count);
			var answer = polled.Last().Items.Single();
			Assert.Equal("Ответ", answer.Content);
			Assert.Equal("Агент", answer.CreatorFullName);
			Stop(chat);
			// A second stop for the same chat is accepted.
			Stop(chat);
			// The jobs after the stops are still answered.
			Assert.Equal("Answered", App.Ok(new ModelGetKayakoChats { TextFilter = "важно" }).Items.Single().Status);

			// The helpdesk unreachable for a poll: the chat gets its page from the cache, then the
			// poller's error, and the app goes on.
			App.Service.Stop();
			using (var replies = new App.Replies<ModelGetKayakoChat>())
			{
				App.Post(nameof(ModelGetKayakoChat), App.Bytes(new ModelGetKayakoChat { requestHeader = new RequestHeader { Tag = "offline" }, chatId = chat, countReq = 1 }));
				Assert.False(replies.Next("offline").FromServer);
				// The cached page comes first, then the poll's error.
				Assert.Equal(1202, App.Response(replies.Next("offline")).ServerErrorCode);
			}
			// The service is started again at its old address, and the chat's polling is stopped.
			App.Service.Start(App.Service.BaseUrl);
			Stop(chat);

			// An unknown chat id gives an error.
			Assert.NotEqual(0, App.Error(new ModelGetKayakoChat { chatId = 999999 }));
		}
	}
}

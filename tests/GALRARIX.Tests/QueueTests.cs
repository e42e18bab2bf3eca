using System;
using System.Reflection;
using System.Threading;
using EventsAndModels;
using GALRARIX.BusinessLogics;
using GALRARIX.CommonClasses;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>The request queue (007) as the broadcasts reach it: the init gate, duplicates, cancel.</summary>
	public class QueueTests
	{
		static void CloseGate()
		{
			typeof(QueueController).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		}

		/// <summary>
		/// Holds the queue: a picture request to a loopback port that takes the connection and never
		/// answers, until disposed.
		/// </summary>
		sealed class QueueHeld : IDisposable
		{
			readonly System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			public QueueHeld()
			{
				listener.Start();
				Post(new ModelPicture { Url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/held.png", ForceLoad = true }, 0);
			}
			public void Dispose() { listener.Stop(); }
		}

		static string Post<T>(T model, uint viewId, string tag = null) where T : class
		{
			tag = tag ?? Guid.NewGuid().ToString("N");
			typeof(T).GetField("requestHeader").SetValue(model, new RequestHeader { viewID = viewId, Tag = tag });
			App.Post(typeof(T).Name, App.Bytes(model));
			return tag;
		}

		// Init is answered with EvPutInit and no error, and opens the gate for every other request.
		[Fact]
		public void InitIsAnsweredAndOpensTheGate()
		{
			App.Start();
			CloseGate();
			Assert.Equal((int)ErrorCode.NotInitialized, App.Error(new ModelHello()));

			ModelInit init = App.Ok(new ModelInit());
			Assert.Equal(0, init.responseHeader.errorCode);
			App.Ok(new ModelHello());
		}

		// A repeat of a request still queued is refused; requests without a view are never repeats.
		[Fact]
		public void DuplicateOfAQueuedRequestIsRefused()
		{
			App.SignInDemo();
			using (var replies = new App.Replies<ModelHello>())
			{
				string tag, free;
				using (new QueueHeld())
				{
					tag = Post(new ModelHello(), 5);
					Post(new ModelHello(), 5, tag);
					free = Post(new ModelHello(), 0);
					Post(new ModelHello(), 0, free);
					Thread.Sleep(500);
				}

				int first = App.Response(replies.Next(tag)).errorCode, second = App.Response(replies.Next(tag)).errorCode;
				Assert.Equal(new[] { 0, (int)ErrorCode.DuplicateRequest }, new[] { Math.Min(first, second), Math.Max(first, second) });
				Assert.Equal(0, App.Response(replies.Next(free)).errorCode);
				Assert.Equal(0, App.Response(replies.Next(free)).errorCode);
			}
		}

		// Cancel drops a view's queued requests; a view reported dead stays closed, a live one not.
		[Fact]
		public void CancelDropsTheQueuedRequestsOfAView()
		{
			App.SignInDemo();
			using (var replies = new App.Replies<ModelHello>())
			using (var cancels = new App.Replies<ModelCancel>())
			{
				// The cancel starts at once, while the hello still waits in the held queue.
				string dropped;
				using (new QueueHeld())
				{
					dropped = Post(new ModelHello(), 6);
					Assert.Equal(0, App.Response(cancels.Next(Post(new ModelCancel { ViewAlive = true }, 6))).errorCode);
				}
				Assert.Null(replies.Next(dropped, 3));
				Assert.Equal(0, App.Response(replies.Next(Post(new ModelHello(), 6))).errorCode);

				App.Ok(new ModelCancel { requestHeader = new RequestHeader { viewID = 8 }, ViewAlive = false });
				Assert.Null(replies.Next(Post(new ModelHello(), 8), 5));
			}
		}
	}
}

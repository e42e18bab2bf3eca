using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using Android.Content;
using Android.Support.V4.Content;
using EventsAndModels;
using GALRARIX.Mono.Android;
using Server;
using Xunit;

// The app, its session and the settings are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALRARIX.Tests
{
	/// <summary>
	/// The program as the device joins it: the launcher activity started once (OnCreate wires the
	/// core to the broadcasts) and the server stand-in on a free loopback port. Requests go out as
	/// "ConnectivityGet&lt;Model&gt;" broadcasts and replies come back as "ConnectivityPut&lt;Model&gt;".
	/// </summary>
	public static class App
	{
		static readonly object sync = new object();
		static SplashScreenActivity activity;
		static ServiceStandIn service;

		public static ServiceStandIn Service { get { Start(); return service; } }

		public static SplashScreenActivity Start()
		{
			lock (sync)
			{
				if (activity == null)
				{
					LocalDbHome.Ensure();
					service = new ServiceStandIn();
					service.Start();
					Environment.SetEnvironmentVariable("GALRARIX_SERVICE_URL", service.BaseUrl);
					activity = new SplashScreenActivity();
					activity.PerformCreate(null);
				}
				return activity;
			}
		}

		public class Receiver : BroadcastReceiver
		{
			public readonly BlockingCollection<byte[]> Received = new BlockingCollection<byte[]>();
			public override void OnReceive(Context context, Intent intent)
			{
				Received.Add(intent.GetByteArrayExtra("data"));
			}
		}

		/// <summary>Collects the replies of one model type until disposed.</summary>
		public sealed class Replies<T> : IDisposable where T : class
		{
			readonly Receiver receiver = new Receiver();
			public Replies()
			{
				LocalBroadcastManager.GetInstance(Start()).RegisterReceiver(receiver, new IntentFilter("ConnectivityPut" + typeof(T).Name));
			}
			/// <summary>The next reply carrying the tag, or null when none comes in time.</summary>
			public T Next(string tag, int seconds = 30)
			{
				DateTime deadline = DateTime.UtcNow.AddSeconds(seconds);
				byte[] bytes;
				while (receiver.Received.TryTake(out bytes, Max(deadline - DateTime.UtcNow)))
				{
					T reply = ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(bytes));
					RequestHeader got = (RequestHeader)typeof(T).GetField("requestHeader").GetValue(reply);
					if (got != null && got.Tag == tag)
						return reply;
				}
				return null;
			}
			public void Dispose()
			{
				LocalBroadcastManager.GetInstance(Start()).UnregisterReceiver(receiver);
			}
		}

		/// <summary>Sends the bytes as the model's "ConnectivityGet" broadcast without waiting.</summary>
		public static void Post(string modelName, byte[] data)
		{
			Environment.SetEnvironmentVariable("GALRARIX_SERVICE_URL", Service.BaseUrl);
			Intent intent = new Intent("ConnectivityGet" + modelName);
			if (data != null)
				intent.PutExtra("data", data);
			LocalBroadcastManager.GetInstance(Start()).SendBroadcast(intent);
		}

		/// <summary>Sends the model as its broadcast and returns the reply carrying the same tag.</summary>
		public static T Send<T>(T model, int seconds = 30) where T : class
		{
			string tag = Guid.NewGuid().ToString("N");
			FieldInfo header = typeof(T).GetField("requestHeader");
			if (header.GetValue(model) == null)
				header.SetValue(model, new RequestHeader());
			((RequestHeader)header.GetValue(model)).Tag = tag;

			using (var replies = new Replies<T>())
			{
				Post(typeof(T).Name, Bytes(model));
				T reply = replies.Next(tag, seconds);
				if (reply == null)
					throw new TimeoutException("no reply to " + typeof(T).Name);
				return reply;
			}
		}

		/// <summary>Sends the model and asserts that its reply carries no error.</summary>
		public static T Ok<T>(T model, int seconds = 30) where T : class
		{
			T reply = Send(model, seconds);
			ResponseHeader response = Response(reply);
			Assert.True(response == null || response.errorCode == 0,
				typeof(T).Name + " error " + response?.errorCode + ": " + response?.errorDescription + " " + response?.ExceptionMessage);
			return reply;
		}

		/// <summary>The reply's error code (0 for success).</summary>
		public static int Error<T>(T model, int seconds = 30) where T : class
		{
			ResponseHeader response = Response(Send(model, seconds));
			return response == null ? 0 : response.errorCode;
		}

		public static ResponseHeader Response(object reply)
		{
			return (ResponseHeader)reply.GetType().GetField("responseHeader").GetValue(reply);
		}

		public static byte[] Bytes(object model)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				ProtoBuf.Serializer.NonGeneric.Serialize(ms, model);
				return ms.ToArray();
			}
		}

		static TimeSpan Max(TimeSpan t) { return t > TimeSpan.Zero ? t : TimeSpan.Zero; }

		/// <summary>Init, as the UI's first request.</summary>
		public static void Init()
		{
			Ok(new ModelInit());
		}

		/// <summary>
		/// Init, then the demo sign-in on a fresh copy of the demo database (a sign-out first leaves
		/// demo mode, so the sign-in copies it anew).
		/// </summary>
		public static void SignInDemo()
		{
			Init();
			Ok(new ModelLogout());
			Ok(new ModelDemoAuthenticate());
		}

		/// <summary>Init, then a sign-in on the server stand-in with a fresh account of its own.</summary>
		public static string SignInServer()
		{
			Init();
			string user = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Service.AddAccount(user, user + "@example.org", "secret", "+79990000000");
			Ok(new ModelAuthenticate { UserName = user, Password = "secret" });
			return user;
		}
	}
}

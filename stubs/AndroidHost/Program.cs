// Stand-in for the Android device and the app's Java UI: the start of the program here.
// It launches the app's launcher activity, SplashScreenActivity, through the Android stand-in
// (PerformCreate runs its OnCreate on the main thread), then reads lines from standard input:
//   <ModelName> <json>  sends EventsAndModels.<ModelName>, read from the JSON (Newtonsoft.Json) and
//                       serialized with protobuf-net, as the broadcast "ConnectivityGet<ModelName>"
//                       with the bytes in extra "data", as the Java UI does, and waits (up to 30 s)
//                       for its reply before reading the next line;
//   click               presses the test-scenario button, waits until the step's reply enables it
//                       again, and prints the list view's items: ListView ["line", ...].
// Every "ConnectivityPut<ModelName>" broadcast the core sends back is printed as one line,
// "ConnectivityPut<ModelName> <json>". End of input ends the program once no reply has come for
// two seconds. The core's own console output goes to standard error, so standard output holds only
// these lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Support.V4.Content;
using Android.Widget;
using EventsAndModels;
using GALRARIX.Mono.Android;
using Newtonsoft.Json;

namespace AndroidHost
{
	static class Program
	{
		const string GetPrefix = "ConnectivityGet";
		const string PutPrefix = "ConnectivityPut";
		static readonly TimeSpan QuietBeforeExit = TimeSpan.FromSeconds(2);
		static readonly TimeSpan ClickReplyTimeout = TimeSpan.FromSeconds(30);

		static readonly object outputLock = new object();
		static TextWriter output;
		static DateTime lastActivity = DateTime.UtcNow;

		static int Main()
		{
			output = Console.Out;
			Console.SetOut(Console.Error);

			SplashScreenActivity activity = new SplashScreenActivity();
			activity.PerformCreate(null);

			LocalBroadcastManager broadcasts = LocalBroadcastManager.GetInstance(activity);
			Dictionary<string, Type> models = typeof(ModelInit).Assembly.GetTypes()
				.Where(t => t.IsClass && t.Namespace == "EventsAndModels" && t.Name.StartsWith("Model"))
				.ToDictionary(t => t.Name);
			foreach (Type model in models.Values)
				broadcasts.RegisterReceiver(new ReplyReceiver(model), new IntentFilter(PutPrefix + model.Name));

			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0)
					continue;
				Touch();
				if (line == "click")
				{
					Click(activity);
					continue;
				}

				int space = line.IndexOf(' ');
				string name = space < 0 ? line : line.Substring(0, space);
				string json = space < 0 ? "{}" : line.Substring(space + 1);
				Type type;
				if (!models.TryGetValue(name, out type))
				{
					Console.Error.WriteLine("AndroidHost: no model EventsAndModels." + name);
					continue;
				}
				object request;
				try
				{
					request = JsonConvert.DeserializeObject(json, type) ?? Activator.CreateInstance(type);
				}
				catch (JsonException e)
				{
					Console.Error.WriteLine("AndroidHost: " + name + ": " + e.Message);
					continue;
				}
				byte[] data;
				using (MemoryStream ms = new MemoryStream())
				{
					ProtoBuf.Serializer.NonGeneric.Serialize(ms, request);
					data = ms.ToArray();
				}
				int before = RepliesTo(name);
				broadcasts.SendBroadcast(new Intent(GetPrefix + name).PutExtra("data", data));
				DateTime deadline = DateTime.UtcNow + ClickReplyTimeout;
				while (RepliesTo(name) == before && DateTime.UtcNow < deadline)
					Thread.Sleep(20);
			}

			while (DateTime.UtcNow - LastActivity < QuietBeforeExit)
				Thread.Sleep(100);
			return 0;
		}

		static readonly Dictionary<string, int> replies = new Dictionary<string, int>();

		static int RepliesTo(string model)
		{
			int count;
			lock (outputLock)
				return replies.TryGetValue(model, out count) ? count : 0;
		}

		static DateTime LastActivity
		{
			get { lock (outputLock) return lastActivity; }
		}

		static void Touch()
		{
			lock (outputLock)
				lastActivity = DateTime.UtcNow;
		}

		static void Print(string line)
		{
			lock (outputLock)
			{
				output.WriteLine(line);
				output.Flush();
				lastActivity = DateTime.UtcNow;
			}
		}

		// A press that starts a step disables the button; the subscriber enables it again when the
		// step's reply has been shown. A press that starts nothing leaves it as it was.
		static void Click(SplashScreenActivity activity)
		{
			Button button = null;
			ListView list = null;
			bool pressed = false;
			activity.RunOnUiThreadAndWait(() => {
				button = activity.FindViewById<Button>(GALRARIX.Android.Resource.Id.runTestScenario1);
				list = activity.FindViewById<ListView>(GALRARIX.Android.Resource.Id.resultListView);
				pressed = button.PerformClick();
			});

			DateTime deadline = DateTime.UtcNow + ClickReplyTimeout;
			bool enabled = !pressed;
			while (!enabled && DateTime.UtcNow < deadline)
			{
				Thread.Sleep(50);
				activity.RunOnUiThreadAndWait(() => enabled = button.Enabled);
			}

			List<string> items = new List<string>();
			activity.RunOnUiThreadAndWait(() => {
				for (int i = 0; i < list.Adapter.Count; i++)
					items.Add(Convert.ToString(list.Adapter.GetItem(i)));
			});
			Print("ListView " + JsonConvert.SerializeObject(items));
		}

		// Receives one ConnectivityPut<Model> broadcast: the bytes are that model, protobuf-serialized.
		sealed class ReplyReceiver : BroadcastReceiver
		{
			readonly Type model;

			public ReplyReceiver(Type model)
			{
				this.model = model;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				object reply;
				using (MemoryStream ms = new MemoryStream(intent.GetByteArrayExtra("data") ?? new byte[0]))
					reply = ProtoBuf.Serializer.NonGeneric.Deserialize(model, ms);
				Print(intent.Action + " " + JsonConvert.SerializeObject(reply));
				lock (outputLock)
					replies[model.Name] = RepliesTo(model.Name) + 1;
			}
		}
	}
}

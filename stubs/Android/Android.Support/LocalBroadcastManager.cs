// Stand-in for Android.Support.V4.Content.LocalBroadcastManager (Android Support Library v4):
// in-process broadcasts. SendBroadcast delivers the intent, on the main thread, to every receiver
// registered with a filter that holds the intent's action, and answers whether there was any.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android.Support.V4.Content
{
	public class LocalBroadcastManager
	{
		static readonly object instanceLock = new object();
		static LocalBroadcastManager instance;

		readonly Context appContext;
		readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> registrations = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();

		LocalBroadcastManager(Context context)
		{
			appContext = context;
		}

		// One manager per process; receivers get the context it was first asked for.
		public static LocalBroadcastManager GetInstance(Context context)
		{
			lock (instanceLock)
			{
				if (instance == null)
					instance = new LocalBroadcastManager(context);
				return instance;
			}
		}

		public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (registrations)
				registrations.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
		}

		public void UnregisterReceiver(BroadcastReceiver receiver)
		{
			lock (registrations)
				registrations.RemoveAll(r => r.Key == receiver);
		}

		public bool SendBroadcast(Intent intent)
		{
			List<BroadcastReceiver> receivers;
			lock (registrations)
				receivers = registrations.Where(r => r.Value.HasAction(intent.Action)).Select(r => r.Key).ToList();
			if (receivers.Count == 0)
				return false;
			MainThread.Post(() => {
				foreach (BroadcastReceiver receiver in receivers)
					receiver.OnReceive(appContext, intent);
			});
			return true;
		}
	}
}

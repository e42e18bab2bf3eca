// Stand-in for the Android main (UI) thread and its message loop (Mono.Android's Looper/Handler).
// One thread per process runs posted actions one after another, in the order they were posted.
// An exception thrown by a posted action ends the process, as it ends an Android app.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.OS
{
	internal static class MainThread
	{
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		static readonly Thread thread;

		static MainThread()
		{
			thread = new Thread(Loop) { IsBackground = true, Name = "main" };
			thread.Start();
		}

		public static bool IsCurrent
		{
			get { return Thread.CurrentThread == thread; }
		}

		public static void Post(Action action)
		{
			queue.Add(action);
		}

		static void Loop()
		{
			foreach (Action action in queue.GetConsumingEnumerable())
				action();
		}
	}
}

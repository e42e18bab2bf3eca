using System;
using System.Threading;
using Miretra.Logger;

namespace Miretra.EventManager
{
	public class Register
	{
		private const string TAG = "EventRegister";
		private delegate void ToHandleDelegate(EvBase appEvent);
		private event ToHandleDelegate MakeHandleEvent;

		private static readonly Register instance = new Register();
		private static AutoResetEvent resumeRegisteringThread = new AutoResetEvent(false);

		private int count = 0;

		public Register()
		{
		}

		public static Register Instance { get { return instance; } }
		private void EventRegistrator(EvBase ev)
		{
			Log.Verbose(this.GetType().ToString(), "Register event count: " + count);

			// Invoking a null event throws, so with no handlers only an error is logged.
			if (MakeHandleEvent != null) {
				MakeHandleEvent(ev);
			} else {
				Log.Error(this.GetType().ToString(), @"MakeHandleEvent is null!!!");
			}
		}

		internal void UnregisterHandlers ()
		{
			MakeHandleEvent = null;
			GC.Collect ();
		}

		internal void RegisterHandler (IEvHandler handler)
		{
			// A handler added twice runs twice per event.
			MakeHandleEvent += handler.HandleAppEvent;
		}

		private static Thread registeringThread;

		/// <summary>
		/// Wakes the registering thread, started on the first call, which hands queued events to
		/// the handlers one by one until the queue is empty.
		/// </summary>
		internal static void ResumeProcessing()
		{
			lock (instance) {
				if (registeringThread == null) {
					registeringThread = new Thread(() => {
						while (true) {
							resumeRegisteringThread.WaitOne();
							while (EvOperator.Instance.HasEvent()) {
								// A handler that throws must not stop the pump for every later event.
								try {
									ProcessEvents();
								} catch (Exception e) {
									LogManager.AddLogRecord("EV: handler error " + e, Log.LogLevel.ERROR);
								}
							}
						}
					}) { IsBackground = true, Name = TAG };
					registeringThread.Start();
				}
			}
			resumeRegisteringThread.Set();
		}

		internal static void ProcessEvents()
		{
			// At most one queued event per call; an empty queue does nothing.
			if (EvOperator.Instance.HasEvent()) {
				EvBase eb = EvOperator.Instance.GetEvent();
				instance.EventRegistrator(eb);
			}
		}

	}
}

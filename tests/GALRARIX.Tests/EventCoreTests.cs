/*
 * Checks the event pump, the error code lookup and the log level filter through shared singletons
 * and the console. The event test parks the pump inside one handler. While it waits, an ordinary
 * event is queued and then a priority event, and the priority event must still be delivered first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Miretra.Errors;
using Miretra.EventManager;
using Miretra.Logger;
using Xunit;

namespace GALRARIX.Tests
{
	public class EventCoreTests
	{
		class TagEvent : EvBase
		{
			public readonly string Tag;
			public TagEvent(string tag) : base(null, 0, 0) { Tag = tag; }
		}

		class Recorder : IEvHandler
		{
			public readonly List<string> Seen = new List<string>();
			public ManualResetEventSlim Gate;
			/// <summary>
			/// Counts down once for each TagEvent seen; each test sends three.
			/// </summary>
			public readonly CountdownEvent Done = new CountdownEvent(3);
			public void HandleAppEvent(EvBase appEvent)
			{
				var ev = appEvent as TagEvent;
				if (ev == null) return;
				// Only recorder a has a gate. Its first event holds the handler for up to 5
				// seconds while the other events are queued.
				if (Gate != null && ev.Tag == "first") Gate.Wait(5000);
				lock (Seen) Seen.Add(ev.Tag);
				Done.Signal();
			}
		}

		[Fact]
		public void EventReachesEveryHandlerPriorityFirst()
		{
			var gate = new ManualResetEventSlim(false);
			var a = new Recorder { Gate = gate };
			var b = new Recorder();
			HandlerOperator.Instance.AddHandler(a);
			HandlerOperator.Instance.AddHandler(b);

			EvOperator.Instance.AddEvent(new TagEvent("first"), false);
			Thread.Sleep(200); // the pump is now held inside handler a
			// The ordinary event is queued from another thread, and it goes in before the priority
			// one.
			var worker = new Thread(() => EvOperator.Instance.AddEvent(new TagEvent("ordinary"), false));
			worker.Start(); worker.Join();
			EvOperator.Instance.AddEvent(new TagEvent("priority"), true);
			gate.Set();

			Assert.True(a.Done.Wait(5000) && b.Done.Wait(5000));
			// Once the gate opens, the priority event overtakes the ordinary one that was queued
			// before it.
			Assert.Equal(new[] { "first", "priority", "ordinary" }, a.Seen);
			Assert.Equal(a.Seen, b.Seen);
		}

		[Fact]
		public void ErrorManagerGivesKnownCodeOrUnknown()
		{
			Assert.Equal(ErrorManager.NO_ERROR, ErrorManager.GetErrorCode(0, 0));
			Assert.Equal(ErrorManager.UNKNOWN_ERROR, ErrorManager.GetErrorCode(9999, 9));
			Assert.Equal(ErrorManager.UNKNOWN_ERROR, ErrorManager.GetErrorCode((int)ErrorManager.ErrorMasks.API_ERROR, 5));
			Assert.Equal(ErrorManager.UNKNOWN_ERROR, ErrorManager.GetErrorCode((int)ErrorManager.ErrorMasks.API_ERROR, -3));
		}

		[Fact]
		public void LogWritesOnlyAtOrAboveWriteLogLevel()
		{
			var tag = "logtest-" + Guid.NewGuid().ToString("N");
			var old = Console.Out;
			var sw = new StringWriter();
			var level = Log.WriteLogLevel;
			try
			{
				// A synchronized writer is used because log lines may be written from other
				// threads. finally puts Console.Out back.
				Console.SetOut(TextWriter.Synchronized(sw));
				Log.WriteLogLevel = Log.LogLevel.WARNING;
				Log.Info(tag, "info-dropped");
				Log.Warning(tag, "warning-kept");
				Log.Error(tag, "error-kept");
				LogManager.AddLogRecord(tag + " manager-dropped", Log.LogLevel.INFO);
				LogManager.AddLogRecord(tag + " manager-kept", Log.LogLevel.ERROR);
			}
			finally
			{
				Console.SetOut(old);
				Log.WriteLogLevel = level;
			}
			// Only lines with this test's unique tag count. Of the five records written, the two
			// at INFO level are dropped, leaving three in writing order.
			var lines = sw.ToString().Split('\n');
			var mine = Array.FindAll(lines, l => l.Contains(tag));
			Assert.Equal(3, mine.Length);
			Assert.EndsWith("manager-kept", mine[2].TrimEnd());
			Assert.Contains("<WARNING> <" + tag + ">  <warning-kept>", mine[0]);
			Assert.Contains("<ERROR> <" + tag + ">  <error-kept>", mine[1]);
		}
	}
}

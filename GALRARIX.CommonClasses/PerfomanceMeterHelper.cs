using System;
using System.Diagnostics;

namespace GALRARIX.CommonClasses
{
	public static class PerfomanceMeterHelper
	{
		static readonly Stopwatch _watch = Stopwatch.StartNew();
		static long _last;

		/// <summary>
		/// Writes the message with the time since the process started and since the previous mark.
		/// </summary>
		public static void Log(string message)
		{
			var now = _watch.ElapsedMilliseconds;
			var delta = now - _last;
			_last = now;
			Console.WriteLine("PERF {0} ms (+{1} ms): {2}", now, delta, message);
		}
	}
}

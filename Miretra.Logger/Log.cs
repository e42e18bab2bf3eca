/*
 * Static logging front end that writes through a shared delegate. Each public method builds the
 * delegate on its first call, then passes its own level, tag and message to it. The delegate drops
 * records below WriteLogLevel, adds a timestamp with milliseconds, and hands the line to
 * LogManager.AddLogRecord for console output.
 */
using System;
using System.Diagnostics;

namespace Miretra.Logger
{
	public class Log
	{
		/// <summary>
		/// Logging level enumeration. 
		/// </summary>
		public enum LogLevel
		{
			/// <summary>
			/// Order matters: filtering keeps levels greater than or equal to WriteLogLevel. No
			/// method logs at NONE, so setting WriteLogLevel to NONE silences everything.
			/// </summary>
			VERBOSE=0,
			INFO,
			DEBUG,
			WARNING,
			ERROR,
			NONE
		};

		/// <summary>
		/// Platform enumeration. 
		/// </summary>
		public enum PlatformID
		{
			PLATFORM_ANDROID=0,
			PLATFORM_IOS,
			PLATFORM_WP7,
			PLATFORM_UNDEFINED
		}

		private static LogDelegate logDelegate;
		private delegate void LogDelegate(LogLevel logLevel, string tag, string message);

		/// <summary>
		/// Using this flag when initializing of entity - 
		///			is it already initialized or not.
		/// </summary>
		private static bool initFlag = false;

		/// <summary>
		/// Default logging level.
		/// </summary>
		public static LogLevel WriteLogLevel = LogLevel.INFO;

		private static void Init()
		{
			#pragma warning disable 0108
			if (logDelegate == null)
				logDelegate = (LogLevel logLevel, string tag, string message) =>
				{
					// With the default INFO, Verbose (0) is dropped, while Debug (2) and Warning
					// (3) pass.
					if (logLevel >= WriteLogLevel)
					{
						DateTime now = DateTime.Now;
						string stamp = String.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000}",
						                          now.Year, now.Month, now.Day,
						                          now.Hour, now.Minute, now.Second, now.Millisecond);

						// Produces "stamp <PLATFORM_UNDEFINED> <DEBUG> <tag>  <message>": {3} is
						// the platform, {2} the level, {0} the tag and {1} the message.
						LogManager.AddLogRecord(
							string.Format(stamp + " <{3}> <{2}> <{0}>  <{1}>",
							              tag, message, logLevel.ToString(), 
							              PlatformID.PLATFORM_UNDEFINED),
							logLevel);
					}
				};
			initFlag = true;
			#pragma warning restore 0108
		}


		/// <summary>
		/// Calls to this method are compiled out unless DEBUG or FORCE_LOGGING is defined where it
		/// is called.
		/// </summary>
		[Conditional("DEBUG"), Conditional("FORCE_LOGGING")]
		public static void Debug(string tag, string message)
		{
			if (!initFlag)
				Init();
			logDelegate(LogLevel.DEBUG, tag, message);
		}

		[Conditional("DEBUG"), Conditional("FORCE_LOGGING")]
		public static void Info(string tag, string message)
		{
			if (!initFlag)
				Init();
			logDelegate(LogLevel.INFO, tag, message);
		}
		
		[Conditional("DEBUG"), Conditional("FORCE_LOGGING")]
		public static void Error(string tag, string message)
		{
			if (!initFlag)
				Init();
			logDelegate(LogLevel.ERROR, tag, message);
		}

		[Conditional("DEBUG"), Conditional("FORCE_LOGGING")]
		public static void Warning(string tag, string message)
		{
			if (!initFlag)
				Init();
			logDelegate(LogLevel.WARNING, tag, message);
		}
		[Conditional("DEBUG"), Conditional("FORCE_LOGGING")]
		public static void Verbose(string tag, string message)
		{
			if (!initFlag)
				Init();
			logDelegate(LogLevel.VERBOSE, tag, message);
		}

	}
}

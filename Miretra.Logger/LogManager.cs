using System;

namespace Miretra.Logger
{
	public class LogManager
	{
		/// <summary>
		/// Add new record to the console log.
		/// </summary>
		/// <param name="newLogRecord">Record.</param>
		/// <param name="logLevel">Log level.</param>
		public static void AddLogRecord(string newLogRecord, Log.LogLevel logLevel = Log.LogLevel.INFO)
		{
		    if (logLevel < Log.WriteLogLevel)
		        return;
		    Console.WriteLine(newLogRecord);
		}

		/// <summary>
		/// Add new formatted record to the console log.
		/// </summary>
		/// <param name="format">Record format.</param>
		/// <param name="rest">Parameters for record format.</param>
		public static void AddLogRecord(string format, params object[] rest)
		{
			// String.Format throws FormatException when braces in the format do not match the
			// arguments.
			String newLogRecord = String.Format(format, rest);
			// The explicit level selects the (string, LogLevel) overload, so the finished text is
			// not formatted a second time.
			AddLogRecord(newLogRecord,Log.LogLevel.INFO);
		}

		/// <summary>
		/// Add new plain record. Not include any extra information in line.
		/// </summary>
		/// <param name="line">Added text</param>
		public static void AddLogRecordPlain(string line)
		{
			// The line is never used as a format, so braces in it are written as they are.
			AddLogRecord(line, Log.LogLevel.INFO);
		}
	}
}

// Stand-in for the Synapse 3 host's logger, Ixtelin.Synapse3.Logging.RzLogger (also the one the plug-in names Logger): writes lines to System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace Ixtelin.Synapse3.Logging
{
	public static class RzLogger
	{
		public static void WriteLine(string message)
		{
			Trace.WriteLine(message);
		}

		/// <summary>
		/// Writes a log entry (the plug-in writes its exceptions with it).
		/// </summary>
		public static void WriteLogs(string message)
		{
			Trace.WriteLine(message, "Log");
		}

		/// <summary>
		/// Writes a UI timing entry, with the time of day.
		/// </summary>
		public static void UIPerformanceTimeLog(string message)
		{
			Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message, "UIPerformance");
		}
	}
}

/*
 * Every logging call funnels into Log, which prints the priority's name in brackets before the
 * message on the console.
 */
using System;

namespace SeltaVel.Core.Logger
{
	/// <summary>
	/// The game's log. Each line is written to the console.
	/// </summary>
	public static class AdvLogger
	{
		public static void Log(LogPriority priority, string message, LogOptions options = LogOptions.None)
		{
			Console.WriteLine($"[{priority}] {message}");
		}

		public static void LogInfo(string message, LogOptions options = LogOptions.None)
		{
			Log(LogPriority.Info, message, options);
		}

		public static void LogWarning(string message, LogOptions options = LogOptions.None)
		{
			Log(LogPriority.Warning, message, options);
		}

		public static void LogError(string message, LogOptions options = LogOptions.None)
		{
			Log(LogPriority.Error, message, options);
		}

		public static void LogException(string message, Exception ex, LogOptions options = LogOptions.None)
		{
			// Only the exception's type name and message are kept. For example, "Load failed" with
			// an IOException "Disk full" prints "[Error] Load failed: IOException: Disk full".
			Log(LogPriority.Error, $"{message}: {ex.GetType().Name}: {ex.Message}", options);
		}
	}
}

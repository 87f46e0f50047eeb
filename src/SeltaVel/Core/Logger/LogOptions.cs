/*
 * Flags for how a log line is handled. Each value is a distinct power of two, so flags combine
 * with |: Internal | Daily is 3.
 */
using System;

namespace SeltaVel.Core.Logger
{
	[Flags]
	public enum LogOptions
	{
		None = 0,
		Internal = 1,
		Daily = 2,
		SendToAllClients = 4,
		UnrepeatableCodeFlawInReleasedGame = 8,
		DevelopersOnlyErrorLog = 16,
		Embedded = 32,
		ErrorPopUp = 64,
		LogInDefaultLogOnly = 128,
		LogOnlyWhenDebugging = 256,
		LogToCsv = 512,
		LogToFileConcise = 1024,
		LogToFiles = 2048,
		OnlyAtDebug = 4096,
		OnlyWriteOncePerRun = 8192,
		ThrottleLogging = 16384
	}
}

namespace SeltaVel.Core.Logger
{
	/// <summary>
	/// Log options of the core code's own errors.
	/// </summary>
	public static class LogKitCore
	{
		public const LogOptions InternalErrors = LogOptions.Internal;
	}
}

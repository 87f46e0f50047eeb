/*
 * Options for one mode change; ImmediateChange skips the one-frame wait.
 */
namespace SeltaVel.Common.Modes
{
	public class BasicOptions
	{
		public bool ImmediateChange { get; set; }
	}
}

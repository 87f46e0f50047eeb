/*
 * Lists the drives; NumberOfEntries equals the three before it.
 */
namespace SeltaVel.Common.Controls.ConstructModules
{
	public enum Drive
	{
		Main,
		Secondary,
		Tertiary,
		NumberOfEntries
	}
}

/*
 * Declares a settable integer Us plus name and description getters.
 */
namespace SeltaVel.Common.ChalkBoards
{
	public interface ITargetter
	{
		int Us { get; set; }

		string GetName();

		string GetDescription();
	}
}

/*
 * Declares a timing that is started, then finished with an optional count.
 */
namespace SeltaVel.Profiling
{
	public interface IProfile
	{
		float Start();

		void Finish(float count = -1f);
	}
}

namespace SeltaVel.Profiling
{
	public interface IProfile
	{
		void Start();

		void Finish(float count = -1f);
	}
}

namespace SeltaVel.Profiling.ProfileTypes
{
	/// <summary>
	/// A named timing; it keeps nothing while profiling is off.
	/// </summary>
	public class BasicProfileInDefault : IProfile
	{
		public BasicProfileInDefault(IProfileCollection collection, Grouping grouping, string name)
		{
			Name = name;
		}

		public string Name { get; }

		public float Start()
		{
			return 0f;
		}

		public void Finish(float count = -1f)
		{
		}
	}
}

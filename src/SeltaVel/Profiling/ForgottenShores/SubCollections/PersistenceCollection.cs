/*
 * Holds two named timings for construct loading and linking, made once and shared through the
 * Instance that AbstractModule provides.
 */
using SeltaVel.Profiling.ProfileTypes;

namespace SeltaVel.Profiling.ForgottenShores.SubCollections
{
	/// <summary>
	/// Timings of loading and linking constructs.
	/// </summary>
	public class PersistenceCollection : AbstractModule<PersistenceCollection>
	{
		/// <summary>
		/// The null collection and grouping are ignored, so each profile keeps only its name.
		/// </summary>
		public IProfile ModulesDoThis { get; } = new BasicProfileInDefault(null, null, "Modules do this");

		public IProfile Chunks { get; } = new BasicProfileInDefault(null, null, "Chunks");
	}
}

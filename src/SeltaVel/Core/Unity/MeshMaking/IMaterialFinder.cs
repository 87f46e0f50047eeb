namespace SeltaVel.Core.Unity.MeshMaking
{
	/// <summary>
	/// Gives the materials that meshes are drawn with.
	/// </summary>
	public interface IMaterialFinder
	{
	}
}

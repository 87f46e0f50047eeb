namespace SeltaVel.Core.Unity.MeshMaking
{
	/// <summary>
	/// Something that a mesh maker can take over drawing.
	/// </summary>
	public interface IRenderableInMeshMaker
	{
	}
}

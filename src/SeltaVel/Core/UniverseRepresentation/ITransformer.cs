namespace SeltaVel.Core.UniverseRepresentation
{
	/// <summary>
	/// Something placed in a construct, with its local and world pose.
	/// </summary>
	public interface ITransformer
	{
	}
}

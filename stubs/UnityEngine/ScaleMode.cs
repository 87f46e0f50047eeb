// Stand-in for the Unity engine: how a texture is fitted into its rectangle.
namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}
}

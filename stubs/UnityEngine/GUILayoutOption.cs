// Stand-in for the Unity engine: GUILayoutOption, a layout hint (held only).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption(string description)
		{
			Description = description;
		}

		public string Description { get; }

		public override string ToString() => Description;
	}
}

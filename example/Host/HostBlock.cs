using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// A block of the host construct.
	/// </summary>
	public partial class HostBlock
	{
		public HostBlock(Vector3 localPosition)
		{
			LocalPosition = localPosition;
		}

		public Vector3 LocalPosition { get; set; }

		public override string ToString()
		{
			return $"block at {LocalPosition}";
		}
	}
}

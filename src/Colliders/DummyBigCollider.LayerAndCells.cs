using SeltaVel.Core.Types;
using SeltaVel.Core.Unity;
using UnityEngine;

namespace SeltaVel.Common.Colliders
{
	public partial class DummyBigCollider
	{
		private bool _enabled = true;

		public Layers Layer { get; private set; }

		public void SetEnabled(bool enabledOrNot)
		{
			_enabled = enabledOrNot;
		}

		public bool GetEnabled()
		{
			return _enabled;
		}

		public void SetLayer(Layers newLayer)
		{
			Layer = newLayer;
		}

		/// <summary>
		/// As in BigCollider: the lowest cell of the box, stepped i cells along the axis it is
		/// stretched on (z before y before x).
		/// </summary>
		public Vector3i GetLocalPositionByIndex(int i)
		{
			Vector3 lowest = LocalPosition - (Vector3) (LocalScale - new Vector3i(1, 1, 1)) / 2f;
			Vector3i stretch = IsLong ? Vector3i.forward : IsTall ? Vector3i.up : Vector3i.right;
			return new Vector3i(Mathf.RoundToInt(lowest.x), Mathf.RoundToInt(lowest.y), Mathf.RoundToInt(lowest.z)) + stretch * i;
		}
	}
}

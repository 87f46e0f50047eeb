using SeltaVel.Common.Overlaps;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// A turret whose way is blocked, between two azimuths (none when they are NaN), by something on
	/// its construct.
	/// </summary>
	public class HostOverlap : OverlapCheckManagerBase<HostConstruct>
	{
		private readonly float _blockedFrom, _blockedTo;

		public HostOverlap(AxesCount axes, float blockedFrom, float blockedTo) : base(axes, Quaternion.identity)
		{
			_blockedFrom = blockedFrom;
			_blockedTo = blockedTo;
		}

		protected override bool DoComparison(HostConstruct objectTransform, HostConstruct parentTransform, Quaternion directionAsQuaternion)
		{
			float azimuth = directionAsQuaternion.eulerAngles.y;
			return !(azimuth >= _blockedFrom && azimuth <= _blockedTo);
		}
	}
}

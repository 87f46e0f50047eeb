using SeltaVel.Common.Drag;
using SeltaVel.Common.Masses;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Units;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// A solid block's mass and drag: the same drag factor on every face, and it stops the drag of
	/// the blocks behind it.
	/// </summary>
	public partial class HostBlock : IConstructBlock, IHasMass, IObjWithSkin
	{
		public float Kg = 1f;

		public float DragFactor = 1f;

		public bool IsAlive { get; set; } = true;

		public Mass GetTotalMassOfParts() => new Mass(Kg, MassUnit.Kilograms);

		public Vector3 CalculateLocalPosition() => LocalPosition;

		public void RecalculateDragValuesInAllDirections(ISkinCallback callback, bool firstEver)
		{
		}

		public Vector3 dragNeg => Vector3.one * DragFactor;

		public Vector3 dragPos => Vector3.one * DragFactor;

		public bool dragStopper => true;
	}
}

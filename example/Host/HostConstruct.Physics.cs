using System.Linq;
using SeltaVel.Common.Drag;
using SeltaVel.Common.Forces;
using SeltaVel.Common.Masses;
using SeltaVel.Common.Modules;
using SeltaVel.Common.Overlaps;
using SeltaVel.Common.Vibrations;
using SeltaVel.Core.SeaSurface;
using SeltaVel.Core.Types;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// The construct's physics as the game holds it: its rigidbody, the forces gathered on it, its
	/// drag, and the sea it may float in.
	/// </summary>
	public partial class HostConstruct : IMainConstruct<HostPart>, IVibrationRequirements, ILocalWaterLevelFinder, IOverlapObject
	{
		private Rigidbody _rigidbody;

		public readonly VehicleForces Forces = new VehicleForces();

		public readonly VehicleDragModule Drag = new VehicleDragModule(1025f, 1.225f);

		/// <summary>
		/// The height of the sea surface in the world.
		/// </summary>
		public float WaterLevel;

		public Rigidbody Rigidbody => _rigidbody ??= Transform.gameObject.AddComponent<Rigidbody>();

		public Quaternion MainThreadRotation => Transform.rotation;

		/// <summary>
		/// True while the bottom of some block is below the sea surface.
		/// </summary>
		public bool IsPossiblyInWater => Blocks.Any(b => SafeLocalToGlobal(b.LocalPosition).y - 0.5f < WaterLevel);

		public float GetWaterLevel(Vector3i localPosition) => WaterLevel;

		/// <summary>
		/// The drag at this local velocity, as the game works it out in a fixed step: the skin's
		/// faces handed to the drag module, each axis calculated, then the drag step.
		/// </summary>
		public Drags CalculateDrag(Vector3 localVelocity, Vector3 localAngularVelocity)
		{
			var skin = Module<ISkinCalc>();
			Drag._calcs.SetLists(skin.up_l, skin.down_l, skin.left_l, skin.right_l, skin.front_l, skin.back_l);
			Drag.SetLocalVelocities(localVelocity, localAngularVelocity, SafeLocalDirectionToGlobalDirection(localVelocity));
			for (int axis = 0; axis < 3; axis++)
				Drag.DoADragCalc(this, this);
			return Drag.FixedUpdateDrag(this, Module<ITotalMass>().LCOM, 1f);
		}
	}
}

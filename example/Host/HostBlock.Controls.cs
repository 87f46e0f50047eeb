/*
 * Lets control and stimulus code treat the block as a grid-aligned part facing along Facing. The
 * propulsion direction, the local forward and the control rotation all come from that one vector.
 * Neighbour lookups search the construct's block list for the block one offset away that passes a
 * test, then return its responder or stimulus module.
 */
using System.Linq;
using SeltaVel.Common.Blockclasses.Bases;
using SeltaVel.Common.Controls;
using SeltaVel.Common.Controls.AdvStimulii;
using SeltaVel.Core.Types;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// A block that owns a responder, a stimulus module or both: it faces one way, and its
	/// construct's origin is the centre of mass.
	/// </summary>
	public partial class HostBlock : IBlock, IControlUser, IStimuliiUser
	{
		public HostConstruct Construct { get; set; }

		public Vector3i Facing { get; set; } = Vector3i.forward;

		public RespondingModule Responder { get; set; }

		public AdvStimuliiModule Stimulii { get; set; }

		public Vector3i LocalPropulsionForwards => Facing;

		public Vector3i LocalForward => Facing;

		Vector3i IControlUser.LocalPosition => (Vector3i) LocalPosition;

		Vector3i IStimuliiUser.LocalPosition => (Vector3i) LocalPosition;

		/// <summary>
		/// With the default forward facing, this gives the identity rotation.
		/// </summary>
		Quaternion IControlUser.LocalRotation => Quaternion.LookRotation((Vector3) Facing);

		/// <summary>
		/// Construct must be set before this is read.
		/// </summary>
		public Vector3 GameWorldPosition => Construct.SafeLocalToGlobal(LocalPosition);

		string IControlUser.Name => ToString();

		string IStimuliiUser.Name => ToString();

		int IStimuliiUser.itemNumber => 0;

		public bool IsOnSubConstructable => false;

		public Vector3 GetPositionRelativeToCentreOfMass() => LocalPosition;

		public Vector3 GetPositionRelativeToCentreOfMassOfMainHull() => LocalPosition;

		public float GetPriority() => 0;

		/// <summary>
		/// Returns null unless the neighbour's responder is an AdvRespondingModule with this
		/// identifier.
		/// </summary>
		public AdvRespondingModule GetResponderNeighbour(Vector3i direction, int identifier) =>
			Neighbour(direction, b => b.Responder is AdvRespondingModule m && m.Identifier == identifier)?.Responder as AdvRespondingModule;

		public AdvStimuliiModule GetNeighbour(Vector3i localPosition, int identifier) =>
			Neighbour(localPosition, b => b.Stimulii != null && b.Stimulii.Identifier == identifier)?.Stimulii;

		/// <summary>
		/// This is a linear search: the first block in list order at exactly this offset that
		/// passes the test wins.
		/// </summary>
		private HostBlock Neighbour(Vector3i direction, System.Func<HostBlock, bool> fits) =>
			Construct.Blocks.FirstOrDefault(b => b.LocalPosition == LocalPosition + (Vector3) direction && fits(b));
	}
}

/*
 * Declares a box collider spanning integer cells. It grows in any of six directions and takes a
 * position and an integer scale. It tracks low-LOD boxes, enabled state and layer, and maps an
 * index to a local cell. It links back to its owning restricted colliders class.
 */
using System.Collections.Generic;
using SeltaVel.Core.Help;
using SeltaVel.Core.Types;
using SeltaVel.Core.Unity;
using SeltaVel.Ftd.Constructs.Modules.All.LowLodChunks;
using UnityEngine;

namespace SeltaVel.Common.Colliders
{
	public interface IBigCollider : ICleanUp
	{
		List<LowLodBoxInfo> Boxes { get; set; }

		Vector3i LocalScale { get; }

		void ExtendDown();

		void ExtendUp();

		void ExtendLeft();

		void ExtendRight();

		void ExtendForward();

		void ExtendBackward();

		/// <summary>
		/// Scale is a Vector3i while position is a float Vector3.
		/// </summary>
		void SetLocalPositionAndScale(Vector3 localPosition, Vector3i scale);

		void FinishedWith();

		void SetEnabled(bool enabledOrNot);

		void SetLayer(Layers newLayer);

		bool IsLong { get; }

		bool IsTall { get; }

		bool IsWide { get; }

		Vector3 LocalPosition { get; }

		int volume { get; }

		ICollidersRestricted ColliderClass { get; }

		bool GetEnabled();

		Vector3i GetLocalPositionByIndex(int i);
	}
}

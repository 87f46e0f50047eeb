/*
 * Stands in for a big collider as a box with an integer scale and a centre position. The box grows
 * one unit at a time from any face, or has its scale and position set outright. Each change
 * updates scale, position and volume, then calls ReportChanged. ReportChanged notifies only when
 * ColliderClass is non-null, and here ColliderClass always returns null, so no notification is
 * sent. CleanUp empties the Boxes list, which is assigned from outside.
 */
using System.Collections.Generic;
using SeltaVel.Core.Help;
using SeltaVel.Core.Types;
using SeltaVel.Core.Unity;
using SeltaVel.Ftd.Constructs.Modules.All.LowLodChunks;
using UnityEngine;

namespace SeltaVel.Common.Colliders
{
	// Dummy implementation of IBigCollider interface
	public partial class DummyBigCollider : IBigCollider, ICleanUp
	{
		public Vector3 LOCAL_POSITION { get; private set; }

		/// <summary>
		/// True only when the scale along z exceeds one block; IsTall and IsWide apply the same
		/// test to y and x.
		/// </summary>
		public bool IsLong
		{
			get { return this.LocalScale.z > 1; }
		}

		public bool IsTall
		{
			get { return this.LocalScale.y > 1; }
		}

		public bool IsWide
		{
			get { return this.LocalScale.x > 1; }
		}

		public Vector3i LocalScale{ get; private set; }
		public Vector3 LocalPosition { get { return LOCAL_POSITION; } }

		public int volume {get; private set;}

		public ICollidersRestricted ColliderClass { get { return null; } }

		/// <summary>
		/// Adding one unit of scale while moving the centre half a unit keeps the opposite face
		/// fixed. For example, a y scale of 1 at centre y 0 spans -0.5 to 0.5. After ExtendDown it
		/// has scale 2 at centre -0.5, spanning -1.5 to 0.5, so the top face stays at 0.5. volume
		/// is set to the extended axis only.
		/// </summary>
		public void ExtendDown()
		{
			this.LocalScale += Vector3i.up;
			this.LOCAL_POSITION -= new Vector3(0, 0.5f, 0);
			this.LocalScale = this.LocalScale;
			this.volume = this.LocalScale.y;
			this.ReportChanged();
		}

		public void ExtendUp()
		{
			this.LocalScale += Vector3i.up;
			this.LOCAL_POSITION += new Vector3(0, 0.5f, 0);
			this.LocalScale = this.LocalScale;
			this.volume = this.LocalScale.y;
			this.ReportChanged();
		}

		public void ExtendLeft()
		{
			this.LocalScale += Vector3i.right;
			this.LOCAL_POSITION -= new Vector3(0.5f, 0, 0);
			this.LocalScale = this.LocalScale;
			this.volume = this.LocalScale.x;
			this.ReportChanged();
		}

		public void ExtendRight()
		{
			this.LocalScale += Vector3i.right;
			this.LOCAL_POSITION += new Vector3(0.5f, 0, 0);
			this.LocalScale = this.LocalScale;
			this.volume = this.LocalScale.x;
			this.ReportChanged();
		}

		public void ExtendForward()
		{
			this.LocalScale += Vector3i.forward;
			this.LOCAL_POSITION += new Vector3(0, 0, 0.5f);
			this.volume = this.LocalScale.z;
			this.ReportChanged();
		}

		public void ExtendBackward()
		{
			this.LocalScale += Vector3i.forward;
			this.LOCAL_POSITION -= new Vector3(0, 0, 0.5f);
			this.volume = this.LocalScale.z;
			this.ReportChanged();
		}

		public void SetLocalPositionAndScale(Vector3 localPosition, Vector3i scale)
		{
			this.LocalScale = scale;
			this.LOCAL_POSITION = localPosition;
			this.LocalScale = scale;
			// Here volume comes from Vectors.Max of the scale rather than from a product of its
			// axes.
			this.volume = Vectors.Max(this.LocalScale);
			this.ReportChanged();
		}

		public void FinishedWith()
		{
		}

		public void CleanUp()
		{
			if (this.Boxes != null)
			{
				this.Boxes.Clear();
			}
		}

		public List<LowLodBoxInfo> Boxes { get; set; }

		public void ReportChanged()
		{
			ICollidersRestricted colliderClass = this.ColliderClass;
			if (colliderClass != null)
			{
				colliderClass.LowLodChunks.ColliderChanged(this);
			}
		}
	}
}

/*
 * Pooled box collider that covers a straight run of whole cells along one axis and reports its
 * shape to the owner's low-LOD chunks. Setup attaches it to an owner and gives it a fresh box
 * list. SetLocalPositionAndScale or the Extend methods then size it, and each change calls
 * ReportChanged. FinishedWith reports the removal and detaches it. Buoyancy helpers measure it
 * against the world plane y = 0, and cell lookups map points and indices to cells.
 */
using System.Collections.Generic;
using SeltaVel.Core.Collections.Arrays;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Pooling;
using SeltaVel.Core.ResourceAccess;
using SeltaVel.Core.Types;
using SeltaVel.Core.Unity;
using SeltaVel.Ftd.Constructs.Modules.All.LowLodChunks;
using UnityEngine;

namespace SeltaVel.Common.Colliders
{
	public class BigCollider : MonoBehaviour, IPooled, IBasePooled, IBigCollider, ICleanUp
	{
		/// <summary>
		/// Shared by every instance and increased on each Setup, so CreationIndex gives the order
		/// in which colliders were set up.
		/// </summary>
		public static int CreationIndexCounter;

		public int CreationIndex;

		public bool IsActive { get; private set; }

		public List<LowLodBoxInfo> Boxes { get; set; }

		public IPool Pool { get; set; }

		public int IndexInPool { get; set; }

		public ICollidersRestricted ColliderClass { get; private set; }

		public BoxCollider TheCollider { get; private set; }

		public Vector3 LocalPosition => base.transform.localPosition;

		public bool IsLong => LocalScale.z > 1;

		public bool IsTall => LocalScale.y > 1;

		public bool IsWide => LocalScale.x > 1;

		public Vector3i LocalScale { get; private set; }

		public int volume { get; private set; }

		/// <summary>
		/// Checks z, then y, then x, so a 1x1x1 box reports right.
		/// </summary>
		public Vector3i StretchDirection
		{
			get
			{
				if (!IsLong)
				{
					if (!IsTall)
					{
						return Vector3i.right;
					}
					return Vector3i.up;
				}
				return Vector3i.forward;
			}
		}

		public void Awake()
		{
			// TheCollider is set only here, so SetEnabled and GetEnabled depend on Awake having
			// run first.
			TheCollider = base.gameObject.EnsureComponent<BoxCollider> ();
			TheCollider.material = R_Vehicles.SubConstructablePhysicsMaterial.Get ();
		}

		public void Setup(ICollidersRestricted colliderClass)
		{
			ColliderClass = colliderClass;
			IsActive = true;
			CreationIndex = CreationIndexCounter++;
			// A new list per Setup keeps boxes from an earlier use of a pooled instance out of
			// this one.
			Boxes = new List<LowLodBoxInfo> ();
		}

		public void SetLocalPositionAndScale(Vector3 localPosition, Vector3i scale)
		{
			LocalScale = scale;
			base.transform.localPosition = localPosition;
			base.transform.localScale = (Vector3)scale;
			// For a box stretched along one axis, the largest component is its length in cells.
			volume = Vectors.Max (LocalScale);
			ReportChanged ();
		}

		public bool GetElementPointFromPosition(Vector3 worldPoint, out Vector3i point)
		{
			if (ColliderClass != null)
			{
				return ColliderClass.ColliderToElement (worldPoint, this, out point);
			}
			point = Vector3i.zero;
			return false;
		}

		/// <summary>
		/// Each Extend grows the scale by one cell and moves the centre half a cell, so the
		/// opposite face stays put: a box of z-scale 3 centred at 5 spans 3.5 to 6.5, and after
		/// ExtendForward it has scale 4, centre 5.5 and spans 3.5 to 7.5.
		/// </summary>
		public void ExtendDown()
		{
			LocalScale += Vector3i.up;
			base.transform.localPosition -= new Vector3(0f, 0.5f, 0f);
			base.transform.localScale = (Vector3)LocalScale;
			volume = LocalScale.y;
			ReportChanged ();
		}

		public void ExtendUp()
		{
			LocalScale += Vector3i.up;
			base.transform.localPosition += new Vector3(0f, 0.5f, 0f);
			base.transform.localScale = (Vector3)LocalScale;
			volume = LocalScale.y;
			ReportChanged ();
		}

		public void ExtendRight()
		{
			LocalScale += Vector3i.right;
			base.transform.localPosition += new Vector3(0.5f, 0f, 0f);
			base.transform.localScale = (Vector3)LocalScale;
			volume = LocalScale.x;
			ReportChanged ();
		}

		public void ExtendLeft()
		{
			LocalScale += Vector3i.right;
			base.transform.localPosition -= new Vector3(0.5f, 0f, 0f);
			base.transform.localScale = (Vector3)LocalScale;
			volume = LocalScale.x;
			ReportChanged ();
		}

		public void ExtendForward()
		{
			LocalScale += Vector3i.forward;
			base.transform.localPosition += new Vector3(0f, 0f, 0.5f);
			base.transform.localScale = (Vector3)LocalScale;
			volume = LocalScale.z;
			ReportChanged ();
		}

		public void ExtendBackward()
		{
			LocalScale += Vector3i.forward;
			base.transform.localPosition -= new Vector3(0f, 0f, 0.5f);
			base.transform.localScale = (Vector3)LocalScale;
			volume = LocalScale.z;
			ReportChanged ();
		}

		public float GetVolumeUnderWater()
		{
			Vector3 halfExtent = base.transform.rotation * ((Vector3)LocalScale / 2f);
			float endHeight = (base.transform.position + halfExtent).y;
			float oppositeEndHeight = (base.transform.position - halfExtent).y;
			// Both ends at or above 0 gives 0, and both ends below 0 gives the whole volume.
			// Otherwise the deeper end's share of the height gap sets the fraction: ends at 1 and
			// -3 give 3 / 4 of a volume of 4, which is 3.
			if (!(endHeight >= 0f) || !(oppositeEndHeight >= 0f))
			{
				if ((endHeight < 0f) && (oppositeEndHeight < 0f))
				{
					return volume;
				}
				return Mathf.Abs (Mathf.Min (endHeight, oppositeEndHeight) / (Mathf.Abs(endHeight) + Mathf.Abs(oppositeEndHeight))) * (float)volume;
			}
			return 0f;
		}

		public Vector3 GetPositionOfBuoyancy()
		{
			Vector3 result = base.transform.position;
			// A single cell floats at its centre.
			if ((Vector3)LocalScale == Vector3.one)
			{
				return result;
			}
			Vector3 halfExtent = base.transform.rotation * ((Vector3)LocalScale / 2f);
			Vector3 end = base.transform.position + halfExtent;
			Vector3 oppositeEnd = base.transform.position - halfExtent;
			if (end.y >= 0f && oppositeEnd.y >= 0f)
			{
				return Vector3.zero;
			}
			else if (end.y <= 0f && oppositeEnd.y <= 0f)
			{
				return result;
			}
			Vector3 b;
			// Moves from the lower end along the axis to the waterline and returns the midpoint of
			// the submerged segment.
			if (halfExtent.y > 0f)
			{
				b = oppositeEnd + halfExtent * Mathf.Abs(oppositeEnd.y / halfExtent.y);
				result = (oppositeEnd + b) / 2f;
			}
			else if (halfExtent.y < 0f)
			{
				b = end - halfExtent * Mathf.Abs(end.y / halfExtent.y);
				result = (end + b) / 2f;
			}
			return result;
		}

		public Vector3i GetLocalPositionByIndex(int i)
		{
			if (ColliderClass == null)
			{
				AdvLogger.LogError ("No construct so we should not be calling this");
				return Vector3i.zero;
			}
			Vector3 localPosition = base.transform.localPosition;
			int x = (int)localPosition.x;
			int y = (int)localPosition.y;
			int z = (int)localPosition.z;
			// Finds the first cell by moving from the centre back (length - 1) / 2 along the
			// stretch axis: z-scale 4 centred at 5.5 gives 4, so index 2 gives cell 6.
			if (IsLong)
			{
				if (volume % 2 == 0)
				{
					z = Mathf.RoundToInt (localPosition.z - (LocalScale.z - 1) / 2f);
				}
				else
				{
					z = Mathf.RoundToInt (localPosition.z - (LocalScale.z - 1) / 2);
				}
			}
			else if (IsTall)
			{
				if (volume % 2 == 0)
				{
					y = Mathf.RoundToInt (localPosition.y - (LocalScale.y - 1) / 2f);
				}
				else
				{
					y = Mathf.RoundToInt (localPosition.y - (LocalScale.y - 1) / 2);
				}
			}
			else if (IsWide)
			{
				if (volume % 2 == 0)
				{
					x = Mathf.RoundToInt (localPosition.x - (LocalScale.x - 1) / 2f);
				}
				else
				{
					x = Mathf.RoundToInt (localPosition.x - (LocalScale.x - 1) / 2);
				}
			}
			return new Vector3i(x, y, z) + StretchDirection * i;
		}

		public void GetPositionAndMagnitudeOfBuoyancy(IStorageTwoD<float> waterLevel, out Vector3 position, out float magnitude)
		{
			int movementDivisionSteps = 1;
			if (volume == 1)
			{
				movementDivisionSteps = 1;
			}
			else if (volume <= 5)
			{
				movementDivisionSteps = 2;
			}
			else if (volume < 11)
			{
				movementDivisionSteps = 3;
			}
			else if (volume < 30)
			{
				movementDivisionSteps = 5;
			}
			else
			{
				movementDivisionSteps = volume / 5;
			}
			ISampling stepAndOffset = StepAndOffset.Generate (volume, movementDivisionSteps);
			Vector3i v = StretchDirection;
			Vector3 v2 = base.transform.localPosition - (Vector3)(v * (volume / 2));
			position = Vector3.zero;
			magnitude = 0f;
		}

		public void FinishedWith()
		{
			// Must come before ColliderClass is cleared, because the removal report is routed
			// through it.
			ReportLost ();
			Boxes.Clear ();
			IsActive = false;
			ColliderClass = null;
		}

		public void SetEnabled(bool enabledOrNot)
		{
			TheCollider.enabled = enabledOrNot;
		}

		public bool GetEnabled()
		{
			return TheCollider.enabled;
		}

		public void SetLayer(Layers newLayer)
		{
			base.gameObject.SetLayer (newLayer);
		}

		private void ReportLost()
		{
			ColliderClass?.LowLodChunks?.ColliderRemoved (this);
		}

		public void ReportChanged()
		{
			ColliderClass?.LowLodChunks?.ColliderChanged (this);
		}

		public void CleanUp()
		{
			FinishedWith ();
		}
	}
}

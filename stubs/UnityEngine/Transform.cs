// Stand-in for the Unity engine: Transform, a local pose under an optional parent; world values go through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Vector3 _localPosition = Vector3.zero;
		private Quaternion _localRotation = Quaternion.identity;
		private Vector3 _localScale = Vector3.one;
		private Transform _parent;
		internal readonly List<Transform> Children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }

		public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }

		public Vector3 localScale { get => _localScale; set => _localScale = value; }

		/// <summary>Setting the parent keeps the world pose, as in the engine.</summary>
		public Transform parent
		{
			get => _parent;
			set => SetParent(value, true);
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			_parent?.Children.Remove(this);
			_parent = newParent;
			_parent?.Children.Add(this);
			if (!worldPositionStays)
				return;
			position = worldPosition;
			rotation = worldRotation;
			Vector3 parentScale = _parent is null ? Vector3.one : _parent.lossyScale;
			_localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
		}

		private static float Divide(float a, float b) => b == 0f ? a : a / b;

		public Vector3 position
		{
			get => _parent is null ? _localPosition : _parent.localToWorldMatrix.MultiplyPoint3x4(_localPosition);
			set => _localPosition = _parent is null ? value : _parent.worldToLocalMatrix.MultiplyPoint3x4(value);
		}

		public Quaternion rotation
		{
			get => _parent is null ? _localRotation : _parent.rotation * _localRotation;
			set => _localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		/// <summary>World scale, per axis, ignoring the skew a rotated parent can add (as the engine's is).</summary>
		public Vector3 lossyScale => _parent is null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
				return _parent is null ? local : _parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}

		public Vector3 up => rotation * Vector3.up;

		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 point) => localToWorldMatrix.MultiplyPoint3x4(point);

		public Vector3 InverseTransformPoint(Vector3 point) => worldToLocalMatrix.MultiplyPoint3x4(point);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

		/// <summary>Turns the transform by angle degrees about a world axis; its position stays.</summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		/// <summary>
		/// The enumerator walks a copy of the list, so every child present at the start is visited
		/// even if children are reparented inside the loop; Unity walks the live child list by
		/// index, so children that leave during the loop can be skipped there.
		/// </summary>
		public IEnumerator GetEnumerator() => new List<Transform>(Children).GetEnumerator();
	}
}

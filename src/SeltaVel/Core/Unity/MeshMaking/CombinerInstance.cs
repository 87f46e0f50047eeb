using SeltaVel.Core.AssetReadWrite.Obj;
using UnityEngine;

namespace SeltaVel.Core.Unity.MeshMaking
{
	/// <summary>
	/// One mesh to combine: where it goes, and the colour of its vertices.
	/// </summary>
	public struct CombinerInstance
	{
		public readonly ISafeMesh Mesh;

		public readonly Matrix4x4 Matrix;

		public readonly Color32 Color;

		public CombinerInstance(ISafeMesh mesh, Matrix4x4 matrix, Color32 color)
		{
			Mesh = mesh;
			Matrix = matrix;
			Color = color;
		}
	}
}

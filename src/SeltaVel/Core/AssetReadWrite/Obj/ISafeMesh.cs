using UnityEngine;

namespace SeltaVel.Core.AssetReadWrite.Obj
{
	/// <summary>
	/// A mesh held in plain arrays, which any thread may read.
	/// </summary>
	public interface ISafeMesh
	{
		int VertCount { get; }

		Vector3[] vertices { get; }

		Vector3[] normals { get; }

		Vector4[] tangents { get; }

		void Destroy();
	}
}

using SeltaVel.Core.Threading.Callbacks;
using UnityEngine;

namespace SeltaVel.Core.AssetReadWrite.Obj
{
	/// <summary>
	/// A mesh whose arrays any thread may fill; the engine's mesh is given them on the main
	/// thread.
	/// </summary>
	public class SafeMeshChunk : ISafeMesh
	{
		private readonly Mesh _mesh = new Mesh();

		public SafeMeshChunk()
		{
			UpdateCallback = new MeshUpdate(this);
		}

		public Vector3[] vertices { get; set; } = new Vector3[0];

		public Vector3[] normals { get; set; } = new Vector3[0];

		public Vector4[] tangents { get; set; } = new Vector4[0];

		public Color32[] colors { get; set; } = new Color32[0];

		public int VertCount => vertices.Length;

		/// <summary>
		/// Hands the whole mesh to the main thread; Enqueued until it has.
		/// </summary>
		public MeshUpdate UpdateCallback { get; }

		public Mesh GetMesh()
		{
			return _mesh;
		}

		public void EmptyTheMesh()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
			colors = new Color32[0];
			UpdateCallback.Enqueue(true);
		}

		public void MeshColored()
		{
			_mesh.colors32 = colors;
		}

		public void MeshVertsAdjusted()
		{
			_mesh.vertices = (Vector3[]) vertices.Clone();
			_mesh.normals = (Vector3[]) normals.Clone();
			_mesh.tangents = (Vector4[]) tangents.Clone();
		}

		public void Destroy()
		{
			Destroy(0f);
		}

		public void Destroy(float delay)
		{
			Object.Destroy(_mesh, delay);
		}

		/// <summary>
		/// Gives the engine's mesh the chunk's arrays, or empties it.
		/// </summary>
		public class MeshUpdate : CallbackWithObject<SafeMeshChunk, bool>
		{
			public MeshUpdate(SafeMeshChunk chunk) : base(chunk)
			{
			}

			protected override void ApplyTo(SafeMeshChunk chunk, bool empty)
			{
				if (empty)
				{
					chunk._mesh.Clear();
					return;
				}

				chunk.MeshVertsAdjusted();
				chunk.MeshColored();
				chunk._mesh.RecalculateBounds();
			}
		}
	}
}

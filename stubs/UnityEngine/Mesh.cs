// Stand-in for the Unity engine: Mesh, plain vertex and index arrays; no upload to a graphics card.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		private Vector3[] _vertices = new Vector3[0];
		private Vector3[] _normals = new Vector3[0];
		private Vector4[] _tangents = new Vector4[0];
		private Vector2[] _uv = new Vector2[0];
		private Color[] _colors = new Color[0];
		private int[] _triangles = new int[0];

		public int vertexCount => _vertices.Length;

		/// <summary>The arrays are held, not copied; assign them back after a change, as with the engine.</summary>
		public Vector3[] vertices { get => _vertices; set => _vertices = value ?? new Vector3[0]; }
		public Vector3[] normals { get => _normals; set => _normals = value ?? new Vector3[0]; }
		public Vector4[] tangents { get => _tangents; set => _tangents = value ?? new Vector4[0]; }
		public Vector2[] uv { get => _uv; set => _uv = value ?? new Vector2[0]; }
		public Color[] colors { get => _colors; set => _colors = value ?? new Color[0]; }
		public int[] triangles { get => _triangles; set => _triangles = value ?? new int[0]; }

		public Color32[] colors32
		{
			get
			{
				Color32[] result = new Color32[_colors.Length];
				for (int i = 0; i < result.Length; i++)
					result[i] = _colors[i];
				return result;
			}
			set
			{
				_colors = new Color[value?.Length ?? 0];
				for (int i = 0; i < _colors.Length; i++)
					_colors[i] = value[i];
			}
		}

		public Bounds bounds { get; set; }

		public void Clear()
		{
			_vertices = new Vector3[0];
			_normals = new Vector3[0];
			_tangents = new Vector4[0];
			_uv = new Vector2[0];
			_colors = new Color[0];
			_triangles = new int[0];
			bounds = new Bounds();
		}

		public void SetTriangles(List<int> inTriangles, int submesh)
		{
			// The submesh argument is ignored and the whole index array is replaced, with no index
			// check and no bounds update; Unity sets only that submesh, checks the indices and
			// recomputes the bounds.
			triangles = inTriangles.ToArray();
		}

		public void SetTriangles(int[] inTriangles, int submesh)
		{
			triangles = (int[])inTriangles.Clone();
		}

		/// <summary>Only channel 0 (uv) is held.</summary>
		public void SetUVs(int channel, List<Vector2> uvs)
		{
			// Any channel lands in uv here, whereas Unity keeps each channel apart.
			uv = uvs.ToArray();
		}

		public void GetUVs(int channel, List<Vector2> uvs)
		{
			uvs.Clear();
			uvs.AddRange(_uv);
		}

		public void GetNormals(List<Vector3> outNormals)
		{
			outNormals.Clear();
			outNormals.AddRange(_normals);
		}

		public void RecalculateBounds()
		{
			if (_vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(_vertices[0], Vector3.zero);
			foreach (Vector3 v in _vertices)
				b.Encapsulate(v);
			bounds = b;
		}
	}
}

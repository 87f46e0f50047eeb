using System.Collections.Generic;
using SeltaVel.Core.AssetReadWrite.Obj;
using UnityEngine;

namespace SeltaVel.Core.Unity.MeshMaking
{
	public static class MeshCombiner
	{
		/// <summary>
		/// Fills the chunk with the vertices of each instance in turn, placed by its matrix and
		/// coloured with its colour, then queues the chunk's mesh for the main thread.
		/// </summary>
		public static void Combine(SafeMeshChunk chunk, List<CombinerInstance> instances)
		{
			int count = 0;
			foreach (CombinerInstance instance in instances)
				count += instance.Mesh.VertCount;
			var vertices = new Vector3[count];
			var normals = new Vector3[count];
			var tangents = new Vector4[count];
			var colors = new Color32[count];
			int j = 0;
			foreach (CombinerInstance instance in instances)
			{
				ISafeMesh mesh = instance.Mesh;
				for (int i = 0; i < mesh.VertCount; i++, j++)
				{
					vertices[j] = instance.Matrix.MultiplyPoint3x4(mesh.vertices[i]);
					normals[j] = instance.Matrix.MultiplyVector(mesh.normals[i]).normalized;
					Vector3 tangent = instance.Matrix.MultiplyVector(mesh.tangents[i]).normalized;
					tangents[j] = new Vector4(tangent.x, tangent.y, tangent.z, mesh.tangents[i].w);
					colors[j] = instance.Color;
				}
			}

			chunk.vertices = vertices;
			chunk.normals = normals;
			chunk.tangents = tangents;
			chunk.colors = colors;
			chunk.UpdateCallback.Enqueue(false);
		}
	}
}

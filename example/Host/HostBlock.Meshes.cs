using System.Collections.Generic;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core.AssetReadWrite.Obj;
using SeltaVel.Modding;
using SeltaVel.Modding.Types;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// A block as the mesh modules see it: drawn in a chunk with its mesh and material, coloured
	/// for each special view, and alive or dead.
	/// </summary>
	public partial class HostBlock : IRenderableInChunk, IAlive
	{
		private BlockChunkStuff _chunkStuff;

		public Color Color = Color.white;

		/// <summary>
		/// The block's colour in a special view; white where none is given.
		/// </summary>
		public readonly Dictionary<SpecialBuildView, Color> ViewColors = new Dictionary<SpecialBuildView, Color>();

		public MaterialDefinition Material;

		public bool Dead;

		public BlockChunkStuff ChunkStuff => _chunkStuff ?? (_chunkStuff = new BlockChunkStuff(this));

		public bool NeedsRendering => !IsDeleted;

		public Quaternion LocalRotation { get; set; } = Quaternion.identity;

		public bool IsDeleted { get; set; }

		bool IAlive.IsAlive => !Dead;

		string IAlive.Name => ToString();

		bool IAlive.IsNotDeleted => !IsDeleted;

		/// <summary>
		/// Gives the block a mesh of this many vertices and the material of this name, which the
		/// configuration gets if it has none such.
		/// </summary>
		public HostBlock WithMesh(int vertices, string material = null)
		{
			var normals = new Vector3[vertices];
			var tangents = new Vector4[vertices];
			for (int i = 0; i < vertices; i++)
			{
				normals[i] = Vector3.up;
				tangents[i] = new Vector4(1f, 0f, 0f, 1f);
			}

			ChunkStuff.SetMesh(new SafeMeshChunk {vertices = new Vector3[vertices], normals = normals, tangents = tangents});
			ChunkStuff.CalculateCMTransforms(Vector3.zero);
			if (material != null) Material = MaterialNamed(material);
			return this;
		}

		public static MaterialDefinition MaterialNamed(string name)
		{
			var materials = Configured.i.Materials;
			for (int i = 0; i < materials.ComponentCount; i++)
				if (materials.FindUsingTheRuntimeId(i).Material.name == name)
					return materials.FindUsingTheRuntimeId(i);
			var material = new MaterialDefinition {Material = new Material(Shader.Find(name))};
			materials.Add(material);
			return material;
		}

		public bool GetMaterialDefinition(out MaterialDefinition materialDefinition)
		{
			materialDefinition = Material;
			return Material != null;
		}

		public Color GetColor(DontDisplayIf dontDisplayIf) => Shown(dontDisplayIf, Color);

		public Color GetColorBasedOnWeight(DontDisplayIf dontDisplayIf) => ViewColor(SpecialBuildView.Weight, dontDisplayIf);

		public Color GetColorBasedOnDrag(DontDisplayIf dontDisplayIf) => ViewColor(SpecialBuildView.Drag, dontDisplayIf);

		public Color GetColorBasedOnStructural(DontDisplayIf dontDisplayIf) => ViewColor(SpecialBuildView.NoStructural, dontDisplayIf);

		public Color GetColorBasedOnRoom(DontDisplayIf dontDisplayIf) => ViewColor(SpecialBuildView.Room, dontDisplayIf);

		public Color GetColorBasedOnSurface(DontDisplayIf dontDisplayIf) => ViewColor(SpecialBuildView.Surface, dontDisplayIf);

		public Color GetColorBasedOnImportance(DontDisplayIf dontDisplayIf) => ViewColor(SpecialBuildView.Important, dontDisplayIf);

		public Color GetColorBasedOnMimic(DontDisplayIf dontDisplayIf) => ViewColor(SpecialBuildView.Mimic, dontDisplayIf);

		public Color GetColorBasedOnCost(DontDisplayIf dontDisplayIf) => ViewColor(SpecialBuildView.Cost, dontDisplayIf);

		private Color ViewColor(SpecialBuildView view, DontDisplayIf dontDisplayIf) => Shown(dontDisplayIf, ViewColors.TryGetValue(view, out Color color) ? color : Color.white);

		/// <summary>
		/// Black where the flags say the block is not shown: dead, or drawn elsewhere.
		/// </summary>
		private Color Shown(DontDisplayIf dontDisplayIf, Color color)
		{
			bool hidden = dontDisplayIf.HasAFlagNoGarbage(DontDisplayIf.Dead) && Dead
				|| dontDisplayIf.HasAFlagNoGarbage(DontDisplayIf.RenderingElsewhere) && ChunkStuff.RenderingElsewhere;
			return hidden ? Color.black : color;
		}
	}
}

using SeltaVel.Core.Id;
using SeltaVel.Core.Unity;
using UnityEngine;

namespace SeltaVel.Modding.Types
{
	/// <summary>
	/// A configured material: the engine material blocks are drawn with, and the layer that sets
	/// how far away they are drawn.
	/// </summary>
	public class MaterialDefinition
	{
		public Material Material;

		public ComponentId ComponentId = new ComponentId();

		public Layers ViewDistanceLayer;
	}
}

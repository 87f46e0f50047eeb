using System.Linq;
using SeltaVel.Common.Lore;
using SeltaVel.Core.Types;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// The construct's annotations; they may be placed within the bounds of its blocks.
	/// </summary>
	[ConstructModule(typeof(ILore), typeof(ILoreRestricted))]
	public class HostLore : ConstructableLore<HostConstruct, HostBlock, HostPart>
	{
		public HostLore(HostConstruct construct) : base(construct)
		{
		}

		public override Vector3i MinSize => (Vector3i) _construct.Blocks.Select(b => b.LocalPosition).DefaultIfEmpty().Aggregate(Vector3.Min);

		public override Vector3i MaxSize => (Vector3i) _construct.Blocks.Select(b => b.LocalPosition).DefaultIfEmpty().Aggregate(Vector3.Max);
	}
}

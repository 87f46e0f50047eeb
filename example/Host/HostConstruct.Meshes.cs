using SeltaVel.Common.ChunkControls;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Common.MovingParts.Axes;
using SeltaVel.Constructs;
using SeltaVel.Core.Types;
using UnityEngine;
using Carrier = SeltaVel.Common.CarriedObjects.CarriedObjects;

namespace Example.Host
{
	/// <summary>
	/// What the construct gives its mesh modules: its pose on the main thread, the camera's
	/// distance, its blocks by position, its carried objects, and the redraw of its chunks.
	/// </summary>
	public partial class HostConstruct : IRequiredToRender, IChunkControlled
	{
		public readonly CamDistance CamDistance = new CamDistance {Distance = 10f, Angle = 1f};

		private Carrier _carried;

		Vector3 IRequiredToRender.MainThreadPosition => Transform.position;

		Quaternion IRequiredToRender.MainThreadRotation => Transform.rotation;

		/// <summary>
		/// The objects the construct carries, kept under a folder of its transform.
		/// </summary>
		public Carrier Carried
		{
			get
			{
				if (_carried != null) return _carried;
				var folder = new GameObject("carried objects").transform;
				folder.SetParent(Transform, false);
				return _carried = new Carrier(folder, this);
			}
		}

		public HostBlock BlockAt(Vector3i localPosition) => Blocks.Find(b => (Vector3i) b.LocalPosition == localPosition);

		/// <summary>
		/// Every chunk mesh is drawn again, with the limits now set.
		/// </summary>
		public void ChunksNeedRedrawn()
		{
			Module<IChunks>()?.UpdateAll();
		}
	}
}

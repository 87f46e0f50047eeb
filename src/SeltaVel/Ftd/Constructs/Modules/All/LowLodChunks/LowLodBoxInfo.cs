/*
 * Describes one box of a low-detail chunk by inclusive integer corners and a colour, and turns it
 * into a scaled cube instance for mesh combining.
 */
using SeltaVel.Common.Colliders;
using SeltaVel.Core.ResourceAccess;
using SeltaVel.Core.Types;
using SeltaVel.Core.Unity.MeshMaking;
using UnityEngine;

namespace SeltaVel.Ftd.Constructs.Modules.All.LowLodChunks
{
    public class LowLodBoxInfo
    {
        public LowLodChunk Chunk = null;

        public int IndexInChunk = -1;

        public Vector3i LpStart;

        public Vector3i LpEnd;

        public Color Color = Color.white;

        public CombinerInstance CombineInstanceInfo;

        /// <summary>
        /// Corners (0,0,0) and (2,0,1) give a centre of (1,0,0.5) and a size of (3,1,2). Volume is
        /// the length of the size vector truncated, which is 3 here, not the product of the sides.
        /// </summary>
        public Vector3 CentreLp => (Vector3) (LpStart + LpEnd)/2;

        public Vector3 Size => (Vector3) (LpEnd - LpStart) + Vector3.one;

        public int Volume => (int) Size.magnitude;

        public void CreateCombineInstanceInfo()
        {
            // Reads LpStart, LpEnd and Color at call time, so later edits to them take effect only
            // after this is called again.
            CombineInstanceInfo = new CombinerInstance(
                R_Vehicles.LowLodCube.Get(),
                Matrix4x4.TRS(
                    CentreLp,
                    Quaternion.identity,
                    Size
                ),
                Color
            );
        }

        /// <summary>
        /// Sums the absolute channel differences: white against grey 0.95 with alpha 1 gives 0.15,
        /// which is above 0.1, so the colours count as different.
        /// </summary>
        public bool IsColorDifferent(Color differentColor)
        {
            Color col = Color - differentColor;

            return Mathf.Abs(col.r) + Mathf.Abs(col.g) + Mathf.Abs(col.b) + Mathf.Abs(col.a) > 0.1f;
        }
    }
}

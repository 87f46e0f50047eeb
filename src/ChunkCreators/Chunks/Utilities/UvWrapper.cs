/*
 * Shifts the first UV channel of a combined mesh so that a tiled texture continues across
 * neighbouring parts instead of restarting on each part. For each part, in the order given by
 * renders and vertsInEachMesh, it takes the part's grid position in the part's own rotated frame
 * and wraps it into the range 0 to 4. It then adds a quarter of that offset to each vertex's UV
 * along the two axes of the face its normal points along. The two static lists are reused by every
 * call, so calls must not run at the same time.
 */
using System.Collections.Generic;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.ChunkCreators.Chunks.Utilities
{
    public static class UvWrapper
    {
        public static void Wrap(Mesh M, int numberOfMeshes, int[] vertsInEachMesh, List<IRenderableInChunk> renders)
        {
            // vertIndex walks the shared UV and normal lists across all parts in turn, so the
            // counts in vertsInEachMesh must follow M's vertex order.
            M.GetUVs(0, newUVs);
            M.GetNormals(normals);
            var vertIndex = 0;
            var axis = 0;
            var sign = 1;
            var uvScale = 0.25f;
            for (var i = 0; i < numberOfMeshes; i++)
            {
                var localPos = (Vector3i) renders[i].LocalPosition;
                // Rotating the position into the part's own frame makes the offset follow the
                // part's axes rather than the world's.
                localPos = (Vector3i) (Quaternion.Inverse(renders[i].LocalRotation) * (Vector3) localPos);
                float offsetX = localPos.x;
                float offsetY = localPos.y;
                float offsetZ = localPos.z;
                // C# % keeps the sign, so negatives are moved up by 4. Example: x = -5 gives -1,
                // then 3, and a UV shift of 3 × 0.25 = 0.75; every shift lies in 0 to 1.
                offsetX %= 4f;
                offsetY %= 4f;
                offsetZ %= 4f;
                if (offsetX < 0f)
                {
                    offsetX = 4f + offsetX;
                }

                if (offsetY < 0f)
                {
                    offsetY = 4f + offsetY;
                }

                if (offsetZ < 0f)
                {
                    offsetZ = 4f + offsetZ;
                }

                var vertCount = vertsInEachMesh[i];
                var inverseRotation = Quaternion.Inverse(renders[i].LocalRotation);
                for (var j = 0; j < vertCount; j++)
                {
                    var rotatedNormal = inverseRotation * normals[vertIndex];
                    Vector3 absNormal;
                    absNormal.x = Mathf.Abs(rotatedNormal.x);
                    absNormal.y = Mathf.Abs(rotatedNormal.y);
                    absNormal.z = Mathf.Abs(rotatedNormal.z);
                    sign = 1;
                    // The normal's largest component picks the face axis, and ties go to x and
                    // then to y.
                    if (absNormal.x >= absNormal.y && absNormal.x >= absNormal.z)
                    {
                        axis = 0;
                        if (rotatedNormal.x < 0f)
                        {
                            sign = -1;
                        }
                    }
                    else if (absNormal.y >= absNormal.x && absNormal.y >= absNormal.z)
                    {
                        axis = 1;
                        if (rotatedNormal.y < 0f)
                        {
                            sign = -1;
                        }
                    }
                    else if (absNormal.z >= absNormal.x && absNormal.z >= absNormal.y)
                    {
                        axis = 2;
                        if (rotatedNormal.z > 0f)
                        {
                            sign = -1;
                        }
                    }

                    if (axis == 0)
                    {
                        newUVs[vertIndex] += new Vector2(offsetZ * uvScale * sign, offsetY * uvScale);
                    }
                    else if (axis == 1)
                    {
                        newUVs[vertIndex] += new Vector2(offsetZ * uvScale * sign, -(offsetX * uvScale));
                    }
                    else if (axis == 2)
                    {
                        newUVs[vertIndex] += new Vector2(offsetX * uvScale * sign, offsetY * uvScale);
                    }

                    // The final u is multiplied by the face sign, which mirrors it on faces where
                    // that sign is -1.
                    newUVs[vertIndex] = new Vector2(newUVs[vertIndex].x * sign, newUVs[vertIndex].y);
                    vertIndex++;
                }
            }

            M.SetUVs(0, newUVs);
        }

        private static List<Vector2> newUVs = new List<Vector2>();

        private static List<Vector3> normals = new List<Vector3>();
    }
}

/*
 * Gathers many part meshes that share one material into a single combined mesh and draws that mesh
 * once per camera each frame. Parts join through AddBlock, which caps the running vertex total at
 * VertLimit, and leave through RemoveBlock or the pruning in CheckList. The redraw scheduler calls
 * either RedrawFully, which rebuilds the whole combined mesh, or ProcessChangeRequests, which
 * patches only the vertex ranges queued in RequestLog. A full rebuild stores each part's start
 * index and vertex count in the combined arrays, and the patch path writes into exactly those
 * ranges until the next rebuild replaces them.
 */
using System.Collections.Generic;
using SeltaVel.Common.ChunkCreators.Chunks.Requests;
using SeltaVel.Common.ChunkCreators.Chunks.Utilities;
using SeltaVel.Common.ChunkCreators.Scheduling;
using SeltaVel.Constructs;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Core;
using SeltaVel.Core.AssetReadWrite.Obj;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Unity.MeshMaking;
using SeltaVel.Modding;
using SeltaVel.Profiling;
using UnityEngine;

namespace SeltaVel.Common.ChunkCreators.Chunks
{
    public class ChunkMesh : IScheduledChunk, IChunkedMesh
    {
        /// <summary>
        /// Holds the combined mesh together with its vertex, normal, tangent and colour arrays,
        /// which ProcessChangeRequests writes into directly.
        /// </summary>
        private readonly SafeMeshChunk _ourMesh;
        /// <summary>
        /// Running vertex total of the listed parts, which AddBlock checks against VertLimit before
        /// it accepts a part.
        /// </summary>
        public int VertCount;
        private int _layer;
        private Material _material;
        public ChunkMeshChangeLog RequestLog { get; private set; }
        public IMeshDisplayOptions DisplayOptions { get; }
        public IMeshThrowback ThrowBack { get; }

        public Material GetMaterial()
        {
            return _material;
        }

        public CamDistance CameraDistance { get; private set; }

        public Mesh GetMesh()
        {
            return _ourMesh.GetMesh();
        }

        public int Type { get; }

        private readonly List<IRenderableInChunk> _blockList = new List<IRenderableInChunk>();

        public bool Initialised { get; set; } = false;

        /// <summary>
        /// AddBlock admits parts only below VertLimit, and CombineMeshes checks against the higher
        /// VertLimitMax; both stay under 65,535, the most vertices a 16-bit index buffer can
        /// address.
        /// </summary>
        public int VertLimit = 59000;
        public int VertLimitMax = 65000;

        /// <summary>
        /// Starts true so that the scheduler's first pass does a full rebuild.
        /// </summary>
        public bool RedrawRequired { get; set; } = true;

        public ChunkMesh(IMeshDisplayOptions displayOptions, IMeshThrowback throwBack, CamDistance camDistance, int type)
        {
            GameEvents.RebuildMaterials.RegWithEvent(ChangeMaterialOnRebuild);
            RequestLog = new ChunkMeshChangeLog();
            DisplayOptions = displayOptions;
            ThrowBack = throwBack;
            CameraDistance = camDistance;
            Type = type;
            // Material and view-distance layer are looked up by the runtime id passed in as the
            // type.
            var mat = Configured.i.Materials.FindUsingTheRuntimeId(type);

            var m = mat.Material;
            // m is passed by ref so that the display options can replace it with an instanced
            // copy, which then becomes the material this chunk mesh draws with and sets shader
            // values on.
            displayOptions.GetInstancedMaterialIfNeeded(mat.ComponentId, ref m);
            _material = m;
            _layer = (int) mat.ViewDistanceLayer;
            _ourMesh = new SafeMeshChunk();
            // The mesh is scheduled only after its fields are set, so a scheduler tick running on
            // another thread never sees it half built.
            ChunkMeshRedrawScheduler.Instance.AddNewMesh(this);
            
        }

        /// <summary>
        /// Runs on the RebuildMaterials event and reloads the base material and layer for the same
        /// type; the instancing step from the constructor is not repeated here.
        /// </summary>
        private void ChangeMaterialOnRebuild()
        {
            var mat = Configured.i.Materials.FindUsingTheRuntimeId(Type);
            _material = mat.Material;
            _layer = (int) mat.ViewDistanceLayer;
        }

        public void LimitsChanged(Limits xViewLimits, Limits yViewLimits, Limits zViewLimits)
        {
            // Unit-test runs skip the shader property writes.
            if (Constants.Get.IsUnitTesting) return;
            // Each axis passes its cut line position and its limit type to the material as shader
            // properties.
            _material.SetFloat("_LineX", xViewLimits.Line);
            _material.SetFloat("_LineY", yViewLimits.Line);
            _material.SetFloat("_LineZ", zViewLimits.Line);
            _material.SetInt("_TypeX", (int) xViewLimits.LimitType);
            _material.SetInt("_TypeY", (int) yViewLimits.LimitType);
            _material.SetInt("_TypeZ", (int) zViewLimits.LimitType);
        }

        public bool AddBlock(IRenderableInChunk renderable)
        {
            // A part with no mesh is reported as placed even though it is neither listed nor
            // linked to this chunk mesh.
            if (renderable.ChunkStuff.Mesh == null)
            {
                return true;
            }

            var addedVertCount = renderable.ChunkStuff.Mesh.VertCount;
            // Example: with VertCount at 58,000, a part of 1,200 vertices is refused because
            // 59,200 reaches the 59,000 limit; the part stays unlinked and the method returns
            // false.
            if (VertCount + addedVertCount >= VertLimit)
                return false;
            _blockList.Add(renderable);
            // CheckList uses this back-link to spot parts that another chunk mesh has claimed
            // since.
            renderable.ChunkStuff.CM = this;
            VertCount += addedVertCount;
            // Any new part forces a full rebuild, since the patch path can only rewrite existing
            // ranges.
            RedrawRequired = true;
            return true;
        }


        /// <summary>
        /// Unlinks the part and flags a full rebuild; the total drops by the count held on
        /// ChunkStuff.
        /// </summary>
        public void RemoveBlock(IRenderableInChunk renderable)
        {
            _blockList.Remove(renderable);
            renderable.ChunkStuff.CM = null;
            VertCount -= renderable.ChunkStuff.VertCount;
            RedrawRequired = true;
        }
        
        /// <summary>
        /// Returns true without work while the mesh's previous update is still queued. Otherwise it
        /// prunes the list and rebuilds, and it returns true when the rebuild was cheap: the first
        /// build, or ten or fewer parts. The scheduler uses that result to decide whether more full
        /// rebuilds fit in the same pass.
        /// </summary>
        public bool RedrawFully()
        {
            if (_ourMesh.UpdateCallback.Enqueued)
                return true;

            if (P.Active) { ChunkProfiler.Instance.MeshRedraw.Start();}

            // Computed before Initialised is set, so a mesh's first build always counts as cheap.
            var wasThisUnfinished = !Initialised || _blockList.Count <= 10;

            Initialised = true;
            // Clearing the flag before the rebuild means an AddBlock or RemoveBlock that sets it
            // during the rebuild is kept for the next pass.
            RedrawRequired = false;
            CheckList();
            // Outside the game the list is pruned but no mesh is built.
            if (Constants.Get.IsInGame)
            {
                CombineMeshes();
            }

            if (P.Active) { ChunkProfiler.Instance.MeshRedraw.Finish();}
            return wasThisUnfinished;
        }
        
        public void LateUpdateRender(Matrix4x4 matrix, Color colorTint, bool isMainCamRendering = true, bool isSecondaryCamRendering = false)
        {
            // An empty chunk mesh issues no draw calls.
            if (_blockList.Count > 0)
            {
                MaterialPropertyBlock propertyBlock = null;
                // A property block is made only for a non-white tint; otherwise null is passed,
                // and the draw uses the material as it is.
                if (colorTint != Color.white)
                {
                    propertyBlock = new MaterialPropertyBlock();
                    propertyBlock.SetColor("_Color", colorTint);
                }
                if (isMainCamRendering) DrawMeshes(Constants.Get.CamData.Main, matrix, propertyBlock);
                if (isSecondaryCamRendering) DrawMeshes(Constants.Get.SecondCamData.Main, matrix, propertyBlock);
            }
        }

        protected void DrawMeshes(Camera camera, Matrix4x4 matrix, MaterialPropertyBlock propertyBlock)
        {
            // Submesh 0, with shadow casting and receiving on and light probes off.
            Graphics.DrawMesh(_ourMesh.GetMesh(), matrix, _material, _layer, camera, 0, propertyBlock, true, true, false);
        }

        /// <summary>
        /// Drops parts that no longer need rendering, subtracting their vertices and clearing their
        /// back-link if it points here. It also drops parts whose back-link points at another chunk
        /// mesh, which leaves that link untouched.
        /// </summary>
        public void CheckList()
        {
            var i = 0;
            var c = _blockList.Count;

            for (i = 0; i < c; i++)
            {
                var current = _blockList[i];
                if (!current.NeedsRendering)
                {
                    if (current.ChunkStuff?.Mesh != null)
                    {
                        VertCount -= current.ChunkStuff.Mesh.VertCount;
                    }

                    if (current.ChunkStuff != null && current.ChunkStuff.CM == this)
                    {
                        current.ChunkStuff.CM = null;
                    }

                    // After RemoveAt the next element shifts down, so i and c both drop by one.
                    // Example: removing index 3 of 6 moves the old index 4 into 3, and the loop's
                    // i++ revisits 3 with c now 5.
                    _blockList.RemoveAt(i);
                    c--;
                    i--;
                }
                else
                {
                    // A part that still needs rendering is expected to have ChunkStuff set.
                    if (current.ChunkStuff.CM != this)
                    {
                        AdvLogger.LogWarning($"{current} listed in other chunk mesh- why is it here in {nameof(ChunkMesh)}.{nameof(CheckList)}?", LogOptions.LogOnlyWhenDebugging);
                        _blockList.RemoveAt(i);
                        c--;
                        i--;
                    }
                }
            }
        }

        private void CombineMeshes()
        {
            var cb = _blockList.Count;

            if (cb == 0)
            {
                // With no parts the mesh is emptied, and RequestLog is left as it is.
                _ourMesh.EmptyTheMesh();
            }
            else
            {
                // Pending patches are discarded because this rebuild rewrites every part's vertex
                // range.
                RequestLog.Clear();
                var combineInstaces = new List<CombinerInstance>(cb);
                var j = 0;
                // The shrink factor scales each part about its own position, so the parts draw
                // smaller with gaps between them; ProcessChangeRequests applies the same 0.4
                // factor so that patched parts match rebuilt ones.
                var shrinkFactor = 1f;

                if (DisplayOptions.ShrinkMeshes)
                {
                    shrinkFactor = 0.4f;
                }

                var color = (Color32) Color.white;

                for (var i = 0; i < cb; i++)
                {
                    var current = _blockList[i];
                    var vertCount = current.ChunkStuff.Mesh.VertCount;

                    color = ColorLogic(current, DisplayOptions.SpecialView);
                    // Records where this part's vertices start and how many there are. Example:
                    // parts with 24, 36 and 24 vertices get starts 0, 24 and 60, and j ends at 84.
                    // ProcessChangeRequests later rewrites exactly these ranges.
                    current.ChunkStuff.SetChunkMeshVertIndex(j, vertCount);
                    j += vertCount;

                    if (j >= VertLimitMax)
                    {
                        AdvLogger.LogError("This should no longer happen");
                    }
                    else
                    {
                        // The part's chunk-mesh position, rotation and scaled size become the
                        // matrix that places its mesh in the combined one, and the view colour is
                        // applied to its vertices.
                        combineInstaces.Add(new CombinerInstance(current.ChunkStuff.Mesh,
                            Matrix4x4.TRS(current.ChunkStuff.CMPos, current.ChunkStuff.CMRot, current.ChunkStuff.CMScale * shrinkFactor),
                            color));
                    }
                }

                MeshCombiner.Combine(_ourMesh, combineInstaces);
            }
        }

        /// <summary>
        /// Chooses the colour source for the current special view. Some views hide only dead parts,
        /// while the others also hide parts rendered elsewhere, and a view not listed gives white.
        /// </summary>
        public static Color32 ColorLogic(IRenderableInChunk renderable, SpecialBuildView view)
        {
            var c = Color.white;

            switch (view)
            {
                case SpecialBuildView.None:
                    c = renderable.GetColor(DontDisplayIf.DeadOrRenderingElsewhere);
                    break;
                case SpecialBuildView.Weight:
                    c = renderable.GetColorBasedOnWeight(DontDisplayIf.Dead);
                    break;
                case SpecialBuildView.Drag:
                    c = renderable.GetColorBasedOnDrag(DontDisplayIf.Dead);
                    break;
                case SpecialBuildView.NoStructural:
                    c = renderable.GetColorBasedOnStructural(DontDisplayIf.DeadOrRenderingElsewhere);
                    break;
                case SpecialBuildView.Important:
                    c = renderable.GetColorBasedOnImportance(DontDisplayIf.DeadOrRenderingElsewhere);
                    break;
                case SpecialBuildView.Room:
                    c = renderable.GetColorBasedOnRoom(DontDisplayIf.Dead);
                    break;
                case SpecialBuildView.Surface:
                    c = renderable.GetColorBasedOnSurface(DontDisplayIf.Dead);
                    break;
                case SpecialBuildView.Mimic:
                    c = renderable.GetColorBasedOnMimic(DontDisplayIf.DeadOrRenderingElsewhere);
                    break;
                case SpecialBuildView.Cost:
                    c = renderable.GetColorBasedOnCost(DontDisplayIf.Dead);
                    break;
            }

            return c;
        }

        /// <summary>
        /// Patches the combined mesh in place instead of rebuilding it. Colour requests rewrite
        /// only the colour range of each part, and redraw requests recompute that range's vertices,
        /// normals and tangents. The mesh upload for each kind is then handed to the main thread.
        /// </summary>
        public void ProcessChangeRequests()
        {
            // Example: 30 colour requests plus 21 redraws make 51, so the queue is dropped and a
            // full rebuild is flagged instead.
            if (RequestLog.AllCount > 50)
            {
                RedrawRequired = true;
                RequestLog.Clear();
                return;
            }

            if (P.Active) { ChunkProfiler.Instance.MeshUpdate.Start();}

            try
            {
                if (RequestLog.ChangeCount > 0)
                {
                    while (!RequestLog.Changes.IsEmpty)
                    {
                        if (RequestLog.Changes.TryTake(out var renderable))
                        {
                            if (renderable.ChunkStuff != null)
                            {
                                // Start index and count come from the last CombineMeshes.
                                var colorCount = renderable.ChunkStuff.ChunkMeshVertCount;
                                var colorIndex = renderable.ChunkStuff.ChunkMeshVertIndex;
                                var color = renderable.GetColor(DontDisplayIf.DeadOrRenderingElsewhere);

                                for (var vertex = 0; vertex < colorCount; vertex++)
                                {
                                    // Only the CPU-side colour array is written here; MeshColored,
                                    // run later on the main thread, is what applies it.
                                    _ourMesh.colors[vertex + colorIndex] = (Color32) color;
                                }

                                // Clears the part's recorded request slot once its colour is
                                // written.
                                renderable.ChunkStuff.ChunkMeshChangeRequestIndex = -1;
                            }
                        }
                    }

                    // Unity mesh calls must run on the main thread, so the upload is queued there.
                    GameEvents.Callbacks.DispatchToMainThread(_ourMesh.MeshColored);
                }

                if (RequestLog.RedrawCount > 0)
                {
                    // This must equal CombineMeshes' shrink factor, or patched parts would differ
                    // in size from rebuilt ones.
                    float scale = 1;

                    if (DisplayOptions.ShrinkMeshes)
                    {
                        scale = 0.4f;
                    }

                    while (!RequestLog.Redraws.IsEmpty)
                    {
                        if (RequestLog.Redraws.TryTake(out var renderable))
                        {
                            if (renderable.ChunkStuff != null)
                            {
                                var colorCount = renderable.ChunkStuff.ChunkMeshVertCount;
                                var colorIndex = renderable.ChunkStuff.ChunkMeshVertIndex;

                                var im = renderable.ChunkStuff.Mesh.vertices;
                                var no = renderable.ChunkStuff.Mesh.normals;
                                var ta = renderable.ChunkStuff.Mesh.tangents;

                                var posi = renderable.ChunkStuff.CMPos;
                                var roti = renderable.ChunkStuff.CMRot;
                                var scalei = renderable.ChunkStuff.CMScale;

                                // A mesh whose vertex count changed no longer fits its recorded
                                // range, and writing into it would overrun neighbouring parts.
                                if (colorCount != renderable.ChunkStuff.Mesh.VertCount)
                                {
                                    AdvLogger.LogError($"Vertex count recorded as {colorCount} but it is {renderable.ChunkStuff.Mesh.VertCount}. We need to redraw the whole mesh.");
                                    // The recorded range no longer fits, so this part is left to
                                    // the full redraw.
                                    RedrawRequired = true;
                                    continue;
                                }

                                for (var vertex = 0; vertex < colorCount; vertex++)
                                {
                                    // The part's vertex is scaled by its own scale, rotated,
                                    // shrunk by the display factor and then moved. Example: vertex
                                    // (1,0,0), scale (2,1,1), no rotation, factor 0.4 and position
                                    // (5,0,0) give (0.8,0,0) + (5,0,0) = (5.8,0,0).
                                    _ourMesh.vertices[vertex + colorIndex] = roti * Vector3.Scale(im[vertex], scalei) * scale + posi;
                                    _ourMesh.normals[vertex + colorIndex] = roti * MeshHelp.ScaleNormal(no[vertex], scalei * scale);
                                    // Tangents are only rotated, not scaled.
                                    _ourMesh.tangents[vertex + colorIndex] = MeshHelp.TangentRotate(ta[vertex], roti);
                                }
                            }
                        }
                    }

                    GameEvents.Callbacks.DispatchToMainThread(_ourMesh.MeshVertsAdjusted);
                }
            }
            catch (System.Exception e)
            {
                // Any failure is logged and turned into a full rebuild on a later pass.
                Debug.LogException(e);
                RedrawRequired = true;
            }

            // The log and its timer are reset whether or not the patching succeeded.
            RequestLog.Clear();
            if (P.Active) { ChunkProfiler.Instance.MeshUpdate.Finish();}
        }

        /// <summary>
        /// The mesh is removed from the scheduler before its data is destroyed, so that later
        /// scheduler passes do not touch it; the mesh is destroyed with no delay.
        /// </summary>
        public void Destroy()
        {
            ChunkMeshRedrawScheduler.Instance.RemoveMesh(this);
            GameEvents.RebuildMaterials.UnregWithEvent(ChangeMaterialOnRebuild);
            _ourMesh.Destroy(0f);
        }
    }
}

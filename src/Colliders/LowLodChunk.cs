/*
 * A fixed-size set of low-detail boxes drawn as one combined mesh. With 48000 vertices aimed for
 * and 24 per box, each chunk holds 2000 boxes in a slot array. AddBox and RemoveBox change slots
 * under a lock and add the changed box's volume to Dirty. BuildChunkMesh combines every present
 * box into the mesh and resets Dirty. The chunk registers with the redraw scheduler on creation
 * and unregisters in OnDestroy.
 */
using SeltaVel.Constructs;
using SeltaVel.Core;
using SeltaVel.Core.AssetReadWrite.Obj;
using SeltaVel.Core.Constants;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.ResourceAccess;
using SeltaVel.Core.Unity.MeshMaking;
using SeltaVel.Core.Widgets;
using SeltaVel.Ftd.Constructs.Modules.All.Chunks;
using SeltaVel.Ftd.Constructs.Modules.All.LowLodChunks;
using System.Collections.Generic;
using UnityEngine;
using AdvLogger = SeltaVel.Core.Logger.AdvLogger;

namespace SeltaVel.Common.Colliders
{
    public class LowLodChunk
    {
        private static readonly int VertsToAimFor = 48000;
        private static readonly int VertsPerBox = 24;
        private readonly object _lock = new object();
        private readonly LowLodBoxInfo[] _boxesToRender;
        private SafeMeshChunk _safeMesh = new SafeMeshChunk();
        private readonly RealTime _firstChangeTime = new RealTime();
        private int _dirty;
        /// <summary>
        /// Lowest slot that may be free; AddBox starts its search here.
        /// </summary>
        private int _startSearchAt = 0;

        public int BoxCount { get; private set; }
        public int BoxCapacity { get; private set; }

        public int Dirty
        {
            get => _dirty;
            private set
            {
                // The timer starts only when the chunk goes from clean to dirty, so OutOfDateTime
                // measures time since the first unbuilt change. Adding a volume-4 box starts it,
                // and a later removal that raises Dirty to 6 leaves it running.
                if (value != 0)
                    if (_dirty == 0)
                        _firstChangeTime.Now();
                _dirty = value;
            }
        }

        public bool IsDirty => Dirty > 0;

        public float OutOfDateTime => _firstChangeTime.Since;

        public CamDistance CameraDistance { get; }

        public LowLodChunk(CamDistance camDistance)
        {
            CameraDistance = camDistance;

            BoxCapacity = VertsToAimFor / VertsPerBox;

            _boxesToRender = new LowLodBoxInfo[BoxCapacity];

            LowLodChunkMeshRedrawScheduler.Instance.AddNewMesh(this);
        }

        public void LateUpdateRender(Matrix4x4 matrix, Camera camera = null)
        {
            // With no camera given, the main camera is used.
            Graphics.DrawMesh(_safeMesh.GetMesh(), matrix, R_Vehicles.LowLodMaterial.Get(), 0,
                camera ?? Get.CamData.Main);
        }

        public bool AddBox(LowLodBoxInfo newBoxToRender)
        {
            lock (_lock)
            {
                for (var i = _startSearchAt; i < _boxesToRender.Length; i++)
                {
                    if (_boxesToRender[i] != null) continue;
                    _boxesToRender[i] = newBoxToRender;
                    // If slots 0 to 4 are full and the start is 5, removing slot 2 lowers the
                    // start to 2. The next add then fills slot 2 and moves the start to 3.
                    _startSearchAt = i + 1;
                    newBoxToRender.IndexInChunk = i;
                    newBoxToRender.Chunk = this;
                    BoxCount++;
                    Dirty += newBoxToRender.Volume;
                    return true;
                }
            }
            // False when no free slot exists from the search start onward.
            return false;
        }

        public void RemoveBox(LowLodBoxInfo boxToRemove)
        {
            lock (_lock)
            {
                // A box held by another chunk is logged and left untouched.
                if (boxToRemove.Chunk != this)
                {
                    AdvLogger.LogError("Why are we in here?");
                    return;
                }

                _boxesToRender[boxToRemove.IndexInChunk] = null;
                boxToRemove.Chunk = null;
                _startSearchAt = Mathf.Min(boxToRemove.IndexInChunk, _startSearchAt);
                boxToRemove.IndexInChunk = -1;
                BoxCount--;
                Dirty += boxToRemove.Volume;
            }
        }

        public void BuildChunkMesh()
        {
            var list = new List<CombinerInstance>(BoxCount);
            lock (_lock)
                for (var i = 0; i < BoxCapacity; i++)
                    if (_boxesToRender[i] != null)
                        list.Add(_boxesToRender[i].CombineInstanceInfo);
            // Boxes are gathered under the lock but combined outside it.
            MeshCombiner.Combine(_safeMesh, list);
            Dirty = 0;
        }

        public void OnDestroy()
        {
            // Unregisters first, so the scheduler no longer holds this chunk once its mesh is
            // destroyed.
            LowLodChunkMeshRedrawScheduler.Instance.RemoveMesh(this);
            _safeMesh.Destroy();
            _safeMesh = null;
        }
    }
}

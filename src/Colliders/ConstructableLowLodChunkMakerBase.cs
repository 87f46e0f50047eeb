/*
 * Builds and draws low-detail geometry for a construct. Each collider's volume is scanned cell by
 * cell, and every run of consecutive filled cells of one colour becomes a box. That box goes into
 * the first chunk with spare room, or into a new chunk when all are full. Changed colliders are
 * queued by ColliderChanged and rebuilt in RunFixedUpdate, while removed colliders have their
 * boxes taken out at once. Each frame the chunks are drawn with the construct's position and
 * rotation for the main camera, the second camera, or both. DynamicColliderPool keeps a stock of
 * collider objects and refills one empty slot per fixed step.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.Colliders;
using SeltaVel.Common.Modules;
using SeltaVel.Constructs;
using SeltaVel.Core.Constants;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Timing;
using SeltaVel.Ftd.Constructs.Modules.All.LowLodChunks;
using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Common.Colliders
{
    public abstract class ConstructableLowLodChunkMakerBase<TConstruct, TBlock, TPart> :
        AbstractAllConstructModule<TConstruct, TBlock, TPart>, ILowLods where TConstruct : MovingParts.Axes.IRequiredToRender
    {
        /// <summary>
        /// Cleared when the construct is not looked at and set again when it is actively watched;
        /// other states leave it unchanged.
        /// </summary>
        private bool _activeForeground = true;
        private bool _activeLod;
        private bool _secondCamActiveLod;
        private List<LowLodChunk> _chunks = new List<LowLodChunk>();
        /// <summary>
        /// Colliders waiting for a rebuild; ColliderChanged adds each one at most once.
        /// </summary>
        private ConcurrentBag<IBigCollider> _collidersChangedThisFrame = new ConcurrentBag<IBigCollider>();

        protected ConstructableLowLodChunkMakerBase(TConstruct construct) : base(construct)
        {
        }

        protected void RunFixedUpdate(ISectorTimeStep dt)
        {
            // Drains the whole queue, rebuilding every collider marked since the last step.
            while (_collidersChangedThisFrame.TryTake(out var collider))
                CreateBoxesForCollider(collider);
        }

        protected override void CleanUp(CleanUpPhase phase)
        {
            // Only the internal phase releases the queue and the chunk list.
            if (phase == CleanUpPhase.Internal)
            {
                _collidersChangedThisFrame = _collidersChangedThisFrame.DestroyConcurrentBag();
                _chunks = _chunks.DestroyList();
            }
        }

        public void SetLodEnabled(bool b)
        {
            _activeLod = b;
        }

        public void SetSecondCamLodEnabled(bool b)
        {
            _secondCamActiveLod = b;
        }

        public override void LinkUpExternallyAfterBlocksInitialising()
        {
            // Puts every collider's boxes into chunks, then builds each chunk mesh once.
            // Low-detail drawing stays off until SetLodEnabled(true) is called.
            RerunAllColliders();
            _chunks.ForEach(t => t.BuildChunkMesh());
            SetLodEnabled(false);
        }

        public void RerunAllColliders()
        {
            foreach (var collider in GetAllColliders())
                CreateBoxesForCollider(collider);
        }

        public override void ObservationStateChanged(ObservationState newState)
        {
            if (newState == ObservationState.NotLookedAt)
                _activeForeground = false;
            if (newState == ObservationState.ActivelyWatched)
                _activeForeground = true;
        }

        protected void ReflectRender(Camera camera)
        {
            if (!_activeForeground) return;
            // Unlike LateUpdateRender, this draws for the given camera whenever the construct is
            // in the foreground, without checking the LOD flag.
            var matrix = Matrix4x4.TRS(_construct.MainThreadPosition, _construct.MainThreadRotation, Vector3.one);
            foreach (var lowLodChunk in _chunks)
                lowLodChunk.LateUpdateRender(matrix, camera);
        }

        protected void LateUpdateRender()
        {
            // The main camera needs both the LOD flag and the foreground state. The second camera
            // needs only its own flag and valid second-camera data. The matrix is built once and
            // shared by both passes.
            var active = _activeLod && _activeForeground;
            var secondCam = _secondCamActiveLod && Get.SecondCamData.IsValid;

            if (!active && !secondCam) return;

            var matrix = Matrix4x4.TRS(_construct.MainThreadPosition, _construct.MainThreadRotation, Vector3.one);

            if (active)
                foreach (var lowLodChunk in _chunks)
                    lowLodChunk.LateUpdateRender(matrix);

            if (secondCam)
                foreach (var lowLodChunk in _chunks)
                    lowLodChunk.LateUpdateRender(matrix, Get.SecondCamData.Main);
        }

        private LowLodChunk CreateChunk()
        {
            // The chunk registers itself with the redraw scheduler in its constructor.
            var chunk = new LowLodChunk(GetCamDistanceModule());
            _chunks.Add(chunk);
            return chunk;
        }

        public void ColliderRemoved(IBigCollider collider)
        {
            ClearExistingBoxesFromCollider(collider);
        }

        /// <summary>
        /// Repeated changes before the next fixed step collapse into one queued rebuild, whereas
        /// ColliderRemoved acts at once.
        /// </summary>
        public void ColliderChanged(IBigCollider collider)
        {
            //enqueue dirty
            if (Enumerable.Contains(_collidersChangedThisFrame, collider))
                return;
            _collidersChangedThisFrame.Add(collider);
        }

        private void ClearExistingBoxesFromCollider(IBigCollider collider)
        {
            // Each box is removed from its own chunk, which marks that chunk dirty, before the
            // collider's list is emptied.
            for (var i = 0; i < collider.Boxes.Count; i++)
                collider.Boxes[i].Chunk.RemoveBox(collider.Boxes[i]);
            collider.Boxes.Clear();
        }

        private void CreateBoxesForCollider(IBigCollider collider)
        {
            // A collider with no class is skipped entirely, so its existing boxes stay in place.
            if (collider.ColliderClass == null) return;

            ClearExistingBoxesFromCollider(collider);

            LowLodBoxInfo newBox = null;

            // Run-length pass in index order. For cells 0 to 4 coloured red, red, empty, blue,
            // red, it yields a red box over cells 0 to 1, a blue box at 3 and a red box at 4. A
            // box's start and end are the first and last positions of its run.
            for (var idx = 0; idx < collider.volume; idx++)
            {
                var position = collider.GetLocalPositionByIndex(idx);
                if (IsElement(position, out var color))
                {
                    if (newBox != null)
                    {
                        if (newBox.IsColorDifferent(color))
                        {
                            NewBox(newBox, collider);
                            newBox = new LowLodBoxInfo {LpStart = position, LpEnd = position, Color = color};
                        }
                        else
                        {
                            newBox.LpEnd = position;
                        }
                    }
                    else
                    {
                        newBox = new LowLodBoxInfo {LpStart = position, LpEnd = position, Color = color};
                    }
                }
                else
                {
                    if (newBox != null)
                    {
                        NewBox(newBox, collider);
                        newBox = null;
                    }
                }
            }

            // Closes a run that reaches the last cell.
            if (newBox != null) NewBox(newBox, collider);
        }

        private void NewBox(LowLodBoxInfo newBox, IBigCollider collider)
        {
            // Combine data is built before insertion so the chunk can use it on its next mesh
            // build.
            newBox.CreateCombineInstanceInfo();
            collider.Boxes.Add(newBox);

            // Takes the first chunk with spare room, in creation order; a new chunk is made only
            // when all are full.
            var chunk = _chunks.FirstOrDefault(t => t.BoxCount < t.BoxCapacity);
            if (chunk != null)
            {
                if (!chunk.AddBox(newBox))
                    AdvLogger.LogError("Why can we not add the box to this chunk??");
            }
            else
            {
                CreateChunk().AddBox(newBox);
            }
        }

        protected abstract CamDistance GetCamDistanceModule();
        public abstract IEnumerable<IBigCollider> GetAllColliders();

        /// <summary>
        /// Reports whether the cell at a local position is filled and, if it is, its colour.
        /// </summary>
        protected abstract bool IsElement(Core.Types.Vector3i localPosition, out Color color);
    }


    public class R_Pools
    {
        /// <summary>
        /// Loads the collider prefab from the resource path "R_Pools/Collider".
        /// </summary>
        public static Core.ResourceAccess.ComponentLoader<BigCollider> Collider =
            new Core.ResourceAccess.ComponentLoader<BigCollider>("R_Pools/Collider");
    }


    public class DynamicColliderPool : Core.Pooling.GenericPool<BigCollider>
    {
        /// <summary>
        /// Colliders handed out that the pool has not yet replaced.
        /// </summary>
        public int takenOut;
        private GameObject _prefab;

        public override void Awake()
        {
            base.Awake();

            // The pool object gets a rigidbody with gravity off, then 150 colliders are spawned
            // from the prefab.
            var body = gameObject.AddComponent<Rigidbody>();
            body.useGravity = false;


            _prefab = R_Pools.Collider.Get();

            Spawn(150, _prefab);
        }

        public override void Reset()
        {
        }

        public void FixedUpdate()
        {
            if (takenOut <= 0)
                return;


            // Refills at most one empty slot per fixed step, so three handed-out colliders are
            // replaced over three steps.
            for (var index = 0; index < PoolSize; ++index)
                if (!PoolArray[index])
                {
                    PoolArray[index] = MakeOne(_prefab, index);
                    --takenOut;
                    break;
                }
        }

        public BigCollider TakeCollider()
        {
            // Tries the slot picked by the cycling index first, and falls back to GetAny when that
            // slot is empty.
            var bigCollider = PoolArray[Indexor.CycleIndex()];
            if (bigCollider != null)
            {
                PoolArray[Index] = null;
                ++takenOut;
                return bigCollider;
            }

            return GetAny();
        }

        public void ReceiveCollider(BigCollider BC)
        {
            if (!(BC != null))
                return;

            // A returned collider is parked in the first empty slot, at the pool location and
            // under the pool transform, only while handed-out colliders remain unreplaced;
            // otherwise it is destroyed.
            if (takenOut > 0)
                for (var index = 0; index < PoolSize; ++index)
                    if (!PoolArray[index])
                    {
                        PoolArray[index] = BC;
                        BC.transform.position = PoolLocation;
                        BC.transform.parent = PoolTransform;
                        return;
                    }

            Destroy(BC.gameObject);
        }

        private BigCollider GetAny()
        {
            // Scans for any stocked collider and logs that the first try missed; with none left, a
            // new copy is made at the pool location.
            for (var index = 0; index < PoolSize; ++index)
                if (PoolArray[index])
                {
                    var bigCollider = PoolArray[index];
                    PoolArray[index] = null;
                    ++takenOut;
                    Core.Logger.AdvLogger.LogInfo("Had to find a big collider elsewhere in list!");
                    return bigCollider;
                }

            var bigCollider1 = R_Pools.Collider.InstantiateACopy(PoolLocation, Quaternion.identity);
            return bigCollider1;
        }
    }
}

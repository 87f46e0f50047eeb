/*
 * Keeps a locked list of low-detail chunks. On each run as a job in phase 2 of the pool update, it
 * rebuilds the mesh of at most one dirty chunk, the one with the highest score. Chunks join and
 * leave through AddNewMesh and RemoveMesh, and a scene change empties the list. Test teardown
 * drops the singleton and unhooks both registrations.
 */
using System.Collections.Generic;
using SeltaVel.Common.Colliders;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Core;
using SeltaVel.Core.Threading.Pools;
using SeltaVel.Core.Timing;
using SeltaVel.Profiling;

namespace SeltaVel.Ftd.Constructs.Modules.All.Chunks
{
    public class LowLodChunkMeshRedrawScheduler : IThreadTask
    {
        private static LowLodChunkMeshRedrawScheduler _instance = null;

        private readonly object LOCK = new object();

        private readonly List<LowLodChunk> _list = new List<LowLodChunk>(1000);

        public virtual bool HasToBeFinishedAtTheEndOfThePhase => false;

        public virtual bool HasToBeFinishedAtTheEndOfTheFrame => false;

        /// <summary>
        /// Private, so the lazy Instance property builds it; construction is what hooks the pool
        /// job and the scene-change handler.
        /// </summary>
        private LowLodChunkMeshRedrawScheduler()
        {
            TestTearDown.RegisterForSingletonTeardown(
                phase: TeardownPhase.ThreadSafe,
                teardownAction: TearDown
            );

            GameEvents.PoolUpdate.Phases[2].AddJob(this);
            GameEvents.SceneChange.RegWithEvent(Reset);
        }

        private void TearDown()
        {
            _instance = null;
            GameEvents.PoolUpdate.Phases[2].RemoveJob(this);
            GameEvents.SceneChange.UnregWithEvent(Reset);
        }

        private void Reset()
        {
            lock (LOCK)
            {
                _list.Clear();
            }
        }

        public void Perform(ITimeStep dt)
        {
            ChunkProfiler.Instance.LowLodMasterMeshCreationCombineMeshes.Start();

            lock (LOCK)
            {
                float bestPriority = 0f;
                LowLodChunk bestChunk = null;
                for (int i = 0, count = _list.Count; i < count; i++)
                {
                    LowLodChunk lowLodChunk = _list[i];
                    if (lowLodChunk.IsDirty)
                    {
                        // Urgency grows with staleness and dirt and falls with distance.
                        // OutOfDateTime 2 and Dirty 0.5 at distance 100 give 0.01, which passes
                        // the 0.005 cut; an angle of 0.5 then makes the priority 0.02.
                        float urgency = lowLodChunk.OutOfDateTime * lowLodChunk.Dirty / lowLodChunk.CameraDistance.Distance;
                        if (urgency > 0.005f)
                        {
                            float priority = urgency / lowLodChunk.CameraDistance.Angle;
                            // bestPriority starts at 0, so a chunk needs a positive priority to be
                            // picked.
                            if (priority > bestPriority)
                            {
                                bestPriority = priority;
                                bestChunk = lowLodChunk;
                            }
                        }
                    }
                }

                // The build runs while LOCK is held, so AddNewMesh, RemoveMesh and Reset wait
                // until it completes.
                bestChunk?.BuildChunkMesh();
            }

            ChunkProfiler.Instance.LowLodMasterMeshCreationCombineMeshes.Finish();
        }

        public void AddNewMesh(LowLodChunk newMesh)
        {
            lock (LOCK)
            {
                _list.Add(newMesh);
            }
        }

        public void RemoveMesh(LowLodChunk newMesh)
        {
            lock (LOCK)
            {
                _list.Remove(newMesh);
            }
        }

        public static LowLodChunkMeshRedrawScheduler Instance => _instance ?? (_instance = new LowLodChunkMeshRedrawScheduler());
    }
}

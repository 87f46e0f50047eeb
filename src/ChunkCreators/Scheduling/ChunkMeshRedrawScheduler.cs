/*
 * Keeps every registered chunk mesh and chooses, each time its pool job runs, which meshes to
 * rebuild or patch. PeformOne, run through Perform, fully rebuilds uninitialised meshes and, while
 * each rebuild reports itself cheap, meshes flagged for a redraw. It then patches the one mesh
 * whose pending requests score highest. PerformAll instead services every mesh in one pass. All
 * list access and mesh work run under one lock, so meshes added or removed during a pass wait
 * until it ends.
 */
using System.Collections.Generic;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Core;
using SeltaVel.Core.Threading.Pools;
using SeltaVel.Core.Timing;

namespace SeltaVel.Common.ChunkCreators.Scheduling
{
    public class ChunkMeshRedrawScheduler : IThreadTask
    {
        private static ChunkMeshRedrawScheduler _instance = null;
        private readonly object LOCK = new object();

        private readonly List<IScheduledChunk> _list = new List<IScheduledChunk>(100);

        public virtual bool HasToBeFinishedAtTheEndOfThePhase => false;

        public virtual bool HasToBeFinishedAtTheEndOfTheFrame => false;

        /// <summary>
        /// The first use creates the instance and registers its pool job and its scene-change
        /// reset; TearDown clears the instance so that the next use builds a fresh one.
        /// </summary>
        public static ChunkMeshRedrawScheduler Instance => _instance ?? (_instance = new ChunkMeshRedrawScheduler());

        private ChunkMeshRedrawScheduler()
        {
            TestTearDown.RegisterForSingletonTeardown(TeardownPhase.MainThread, TearDown);
            GameEvents.PoolUpdate.Phases[(int) ThreadPhase.Peformance].AddJob(this);
            GameEvents.SceneChange.RegWithEvent(Reset);
        }

        private void TearDown()
        {
            _instance = null;
            GameEvents.PoolUpdate.Phases[(int) ThreadPhase.Peformance].RemoveJob(this);
            GameEvents.SceneChange.UnregWithEvent(Reset);
        }

        /// <summary>
        /// A scene change empties the list without destroying the meshes in it.
        /// </summary>
        private void Reset()
        {
            lock (LOCK)
            {
                _list.Clear();
            }
        }

        public void Perform(ITimeStep dt)
        {
            PeformOne();
        }

        public void PerformAll()
        {
            lock (LOCK)
            {
                var c = _list.Count;
                for (var i = 0; i < c; i++)
                {
                    var m = _list[i];

                    if (m.RedrawRequired || !m.Initialised)
                    {
                        m.RedrawFully();
                    }
                    else if (m.RequestLog.AllCount > 0 && m.Initialised)
                    {
                        m.ProcessChangeRequests();
                    }
                }
            }
        }

        public void PeformOne()
        {
            lock (LOCK)
            {
                var c = _list.Count;
                var bestMesh = 0;
                var efficiency = 0.0f;
                IScheduledChunk bestScheduler = null;
                var noFullRedraws = true;

                // We find the best

                for (var i = 0; i < c; i++)
                {
                    var m = _list[i];

                    // Only meshes with an active LOD are considered, except uninitialised ones,
                    // which are always built.
                    if (m.DisplayOptions.ActiveLod || !m.Initialised)
                        if ((noFullRedraws && m.RedrawRequired) || !m.Initialised)
                        {
                            // Once a rebuild reports itself costly, noFullRedraws stays false, and
                            // later flagged meshes wait for a later pass. Example: if the second
                            // of three flagged meshes has 200 parts, the third is skipped this
                            // pass, while uninitialised meshes are still built.
                            noFullRedraws = noFullRedraws && m.RedrawFully();
                        }
                        else if (m.RequestLog.AllCount > 0 && m.Initialised)
                        {
                            // The score rises with the wait time and the number of requests and
                            // falls with the camera distance. Example: 0.5 s × 4 requests ÷
                            // distance 10 = 0.2, which passes the 0.005 floor. That score is then
                            // divided by the camera angle, and the mesh with the highest result is
                            // patched.
                            var score = m.RequestLog.OutOfDateTime * m.RequestLog.AllCount /
                                      m.CameraDistance.Distance;

                            if (score > 0.005f)
                            {
                                var e = score / m.CameraDistance.Angle;

                                if (e > efficiency)
                                {
                                    efficiency = e;
                                    bestScheduler = m;
                                    bestMesh = i;
                                }
                            }
                        }
                }

                if (bestScheduler == null)
                {
                }
                else
                    bestScheduler.ProcessChangeRequests();
            }
        }

        public void AddNewMesh(IScheduledChunk newMesh)
        {
            lock (LOCK)
            {
                _list.Add(newMesh);
            }
        }

        public void RemoveMesh(IScheduledChunk newMesh)
        {
            lock (LOCK)
            {
                _list.Remove(newMesh);
            }
        }
    }
}

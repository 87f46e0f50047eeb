/*
 * Queues the parts of one chunk mesh that are waiting for a colour update (Changes) or a vertex
 * update (Redraws), and times how long the oldest request has waited. Concurrent bags let requests
 * be added while the scheduler drains them.
 */
using System.Collections.Concurrent;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core.Timing;

namespace SeltaVel.Common.ChunkCreators.Chunks.Requests
{
    public class ChunkMeshChangeLog
    {
        public ConcurrentBag<IRenderableInChunk> Changes            = new ConcurrentBag<IRenderableInChunk>();
        public ConcurrentBag<IRenderableInChunk> Redraws = new ConcurrentBag<IRenderableInChunk>();

        private float _lastUpdate;
        public int ChangeCount => Changes.Count;


        public int RedrawCount => Redraws.Count;

        public int AllCount => RedrawCount + ChangeCount;

        /// <summary>
        /// Seconds since the log last went from empty to non-empty, or since it was last cleared.
        /// Example: a first request at 10.0 s read at 10.3 s gives 0.3.
        /// </summary>
        public float OutOfDateTime => GameTimer.Instance.RealTimeSinceStartUpCache - _lastUpdate;

        public ChunkMeshChangeLog()
        {
            _lastUpdate = GameTimer.Instance.RealTimeSinceStartUpCache;
        }

        public int AddNewChangeRequest(IRenderableInChunk request)
        {
            // Only the first request after an empty log restarts the timer, so the wait is
            // measured from the oldest request.
            if (AllCount == 0)
                _lastUpdate = GameTimer.Instance.RealTimeSinceStartUpCache;
            Changes.Add(request);
            // The value returned is the bag's size minus one, not a position that can be looked up
            // later.
            return Changes.Count - 1;
        }

        public int AddNewRedrawRequest(IRenderableInChunk request)
        {
            if (AllCount == 0)
                _lastUpdate = GameTimer.Instance.RealTimeSinceStartUpCache;
            Redraws.Add(request);
            return Redraws.Count - 1;
        }

        public void Clear()
        {
            _lastUpdate = GameTimer.Instance.RealTimeSinceStartUpCache;
            while (!Changes.IsEmpty)
            {
                Changes.TryTake(out _);
            }

            while (!Redraws.IsEmpty)
            {
                Redraws.TryTake(out _);
            }
        }


    }
}

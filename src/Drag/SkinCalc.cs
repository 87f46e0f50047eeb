/*
 * Keeps, for each of the six faces of a construct, one drag block per line of cells that runs
 * through the construct along that face's axis. Each block holds the drag accumulated along its
 * line. CalculateAllCalledOnce builds every block in one scan. After that, ElementChanged queues
 * changed cells and DoAnElementRecalculation rescans only the three lines through each queued
 * cell. Both paths fold cells into blocks through UpdateAllSixSides and then compute the blocks'
 * distances from Mass.LCOM, so Mass must be set before either runs. Each face has a map for lookup
 * and a list for iteration, and the two are kept in step.
 */
using System.Collections.Generic;
using SeltaVel.Common.Masses;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Collections;
using SeltaVel.Core.Collections.Arrays;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.Drag
{
    /// <summary>
    /// Static and writable, so the value is shared by every SkinCalc. It decides whether the full
    /// scan calls RecalculateDragValuesInAllDirections on every object or only on live ones.
    /// </summary>
    public static class SkinConsts
    {
        public static bool RecalculateDragStopAsBlocksDieAndRepair = false;
    }
    
    /// <summary>
    /// Type parameters come from AbstractMainConstructModule. The skin logic only uses the abstract
    /// cell accessors below.
    /// </summary>
    public abstract class SkinCalc<TConstruct, TBlock, TBlockPart> : AbstractMainConstructModule<TConstruct, TBlock, TBlockPart>, ISkinCallback, ISkinCalc where TConstruct : IMainConstruct<TBlockPart> where TBlock : IConstructBlock where TBlockPart : IConstructBlockPart
    {
        /// <summary>
        /// Keys are the two coordinates across the face's axis. Back and front are keyed (x, y)
        /// with lines along z, left and right are keyed (z, y) with lines along x, and down and up
        /// are keyed (z, x) with lines along y. Back, left and down hold receding blocks; front,
        /// right and up hold approaching blocks.
        /// </summary>
        private readonly IStorageTwoD<DragBlock> back = new TwoDDictionaryTwoD<DragBlock>();
        private readonly IStorageTwoD<DragBlock> front = new TwoDDictionaryTwoD<DragBlock>();
        private readonly IStorageTwoD<DragBlock> left = new TwoDDictionaryTwoD<DragBlock>();
        private readonly IStorageTwoD<DragBlock> right = new TwoDDictionaryTwoD<DragBlock>();
        private readonly IStorageTwoD<DragBlock> up = new TwoDDictionaryTwoD<DragBlock>();
        private readonly IStorageTwoD<DragBlock> down = new TwoDDictionaryTwoD<DragBlock>();

        /// <summary>
        /// Supplies LCOM for the distance step. CleanUp sets it to null, so it has to be assigned
        /// again before the next scan.
        /// </summary>
        protected ITotalMass Mass;
        /// <summary>
        /// Being a set, it merges repeated changes to one cell made before processing into a single
        /// rescan.
        /// </summary>
        private readonly ConcurrentHashSet<Vector3i> _recalculationsNeeded = new ConcurrentHashSet<Vector3i>();

        /// <summary>
        /// Each list holds exactly the blocks in the matching map. Removal logs an error if a map
        /// block is missing from its list.
        /// </summary>
        public List<DragBlock> back_l { get; } = new List<DragBlock>();
        public List<DragBlock> front_l { get; } = new List<DragBlock>();
        public List<DragBlock> left_l { get; } = new List<DragBlock>();
        public List<DragBlock> right_l { get; } = new List<DragBlock>();
        public List<DragBlock> up_l { get; } = new List<DragBlock>();
        public List<DragBlock> down_l { get; } = new List<DragBlock>();
        /// <summary>
        /// Blocks reset or created during one incremental update whose distances must be recomputed
        /// at its end. The full scan leaves it empty because it recomputes every block.
        /// </summary>
        private readonly List<DragBlock> _newlyCreated = new List<DragBlock>();

        /// <summary>
        /// Returns null when the cell has no skin object. When onlyAlive is false, objects that are
        /// not alive are returned as well.
        /// </summary>
        protected abstract IObjWithSkin GetObjHere(int x, int y, int z, bool onlyAlive);
        /// <summary>
        /// Inclusive bounds of the cell grid. Every scan loop runs from min to max with &lt;=.
        /// </summary>
        protected abstract int minx_ { get; }
        protected abstract int maxx_ { get; }
        protected abstract int miny_ { get; }
        protected abstract int maxy_ { get; }
        protected abstract int minz_ { get; }
        protected abstract int maxz_ { get; }

        protected SkinCalc(TConstruct construct) : base(construct)
        {
        }

        /// <summary>
        /// Only the Internal phase drops all blocks, pending changes and the Mass reference.
        /// </summary>
        protected override void CleanUp(CleanUpPhase phase)
        {
            if (phase == CleanUpPhase.Internal)
            {
                back_l.Clear();
                front_l.Clear();
                left_l.Clear();
                right_l.Clear();
                up_l.Clear();
                down_l.Clear();
                back.Clear();
                front.Clear();
                left.Clear();
                right.Clear();
                up.Clear();
                down.Clear();
                _newlyCreated.Clear();
                WipeRecalculations();
                Mass = null;
            }
        }


        /// <summary>
        /// Only queues the cell. Nothing is rescanned until DoAnElementRecalculation runs.
        /// </summary>
        public void ElementChanged(Vector3i localPosition)
        {
            _recalculationsNeeded.Add(localPosition);
        }

        /// <summary>
        /// With all false and fewer than 250 queued cells, it handles one cell per call and spreads
        /// the work over calls. Otherwise it drains the whole queue. Example: 10 queued cells take
        /// ten calls, while 300 are all handled in one.
        /// </summary>
        protected void DoAnElementRecalculation(bool all)
        {
            if (_recalculationsNeeded.IsEmpty) return;

            if (!all && _recalculationsNeeded.Count < 250)
            {
                if (_recalculationsNeeded.TryPopSomething(out Vector3i lp))
                {
                    UpdateOnSingleElementChange(lp.x, lp.y, lp.z);
                }
            }
            else
            {
                while (!_recalculationsNeeded.IsEmpty)
                {
                    if (_recalculationsNeeded.TryPopSomething(out Vector3i lp))
                    {
                        UpdateOnSingleElementChange(lp.x, lp.y, lp.z);
                    }
                }
            }
        }

        /// <summary>
        /// The popped value is discarded. This empties the queue only.
        /// </summary>
        private void WipeRecalculations()
        {
            while (!_recalculationsNeeded.IsEmpty)
            {
                _recalculationsNeeded.TryPopSomething(out Vector3i lp);
            }
        }


        /// <summary>
        /// Does not reset existing blocks, so on filled maps it would fold new values into old
        /// ones. It is meant for empty maps, as left by construction or CleanUp. Within each key,
        /// cells are visited in ascending order along the line's axis because that axis is the loop
        /// not fixed by the key.
        /// </summary>
        protected void CalculateAllCalledOnce()
        {
            for (int X = minx_; X <= maxx_; X++)
            {
                for (int Y = miny_; Y <= maxy_; Y++)
                {
                    for (int Z = minz_; Z <= maxz_; Z++)
                    {
                        // Default path: every object, alive or not, is asked to recalculate its
                        // drag values, but only live ones feed the blocks.
                        if (!SkinConsts.RecalculateDragStopAsBlocksDieAndRepair)
                        {
                            IObjWithSkin ObjWithSkinDontCareAlive = GetObjHere(X, Y, Z, false);
                            if (ObjWithSkinDontCareAlive != null)
                            {
                                ObjWithSkinDontCareAlive.RecalculateDragValuesInAllDirections(this, true);
                            }

                            IObjWithSkin ObjWithSkin = GetObjHere(X, Y, Z, true);
                            if (ObjWithSkin != null)
                            {
                                UpdateAllSixSides(X, Y, Z, ObjWithSkin, enumUpdateDirections.all);
                            }
                        }
                        else
                        {
                            IObjWithSkin ObjWithSkin = GetObjHere(X, Y, Z, true);
                            if (ObjWithSkin != null)
                            {
                                ObjWithSkin.RecalculateDragValuesInAllDirections(this, true);

                                UpdateAllSixSides(X, Y, Z, ObjWithSkin, enumUpdateDirections.all);
                            }
                        }
                    }
                }
            }

            // Distances need every block's final factor, so they come after the whole scan. Queued
            // changes are then dropped because the scan already covered them.
            CalculateDistanceFromComForAll();
            WipeRecalculations();
        }

        /// <summary>
        /// Unlike the incremental path, this does not skip NaN in LCOM or blocks with zero factor.
        /// </summary>
        private void CalculateDistanceFromComForAll()
        {
            Vector3 LCOM = Mass.LCOM;

            foreach (DragBlock db in back_l)
            {
                db.CalcDistancesFromLcom(LCOM);
            }

            foreach (DragBlock db in front_l)
            {
                db.CalcDistancesFromLcom(LCOM);
            }

            foreach (DragBlock db in up_l)
            {
                db.CalcDistancesFromLcom(LCOM);
            }

            foreach (DragBlock db in down_l)
            {
                db.CalcDistancesFromLcom(LCOM);
            }

            foreach (DragBlock db in left_l)
            {
                db.CalcDistancesFromLcom(LCOM);
            }

            foreach (DragBlock db in right_l)
            {
                db.CalcDistancesFromLcom(LCOM);
            }
        }

        /// <summary>
        /// Rebuilds the six blocks whose lines pass through the changed cell: back and front along
        /// z, left and right along x, and down and up along y. Blocks left at factor 0 are removed,
        /// and distances are recomputed only for the blocks touched.
        /// </summary>
        private void UpdateOnSingleElementChange(int xChanged, int yChanged, int zChanged)
        {
            // Each face is read with its own key order, the same as in UpdateAllSixSides.
            DragBlock backW = back.Read(xChanged, yChanged);
            DragBlock frontW = front.Read(xChanged, yChanged);
            DragBlock upW = up.Read(zChanged, xChanged);
            DragBlock downW = down.Read(zChanged, xChanged);
            DragBlock leftW = left.Read(zChanged, yChanged);
            DragBlock rightW = right.Read(zChanged, yChanged);

            // Must start empty, because UpdateAllSixSides also appends blocks it creates during
            // the rescans below.
            _newlyCreated.Clear();


            // Existing blocks are reset rather than replaced, so the rescan rebuilds their factor,
            // stop flag and receding position from nothing, while map and list keep the same
            // instance.
            if (backW != null)
            {
                backW.Reset();
                _newlyCreated.Add(backW);
            }

            if (frontW != null)
            {
                frontW.Reset();
                _newlyCreated.Add(frontW);
            }

            if (leftW != null)
            {
                leftW.Reset();
                _newlyCreated.Add(leftW);
            }

            if (rightW != null)
            {
                rightW.Reset();
                _newlyCreated.Add(rightW);
            }

            if (upW != null)
            {
                upW.Reset();
                _newlyCreated.Add(upW);
            }

            if (downW != null)
            {
                downW.Reset();
                _newlyCreated.Add(downW);
            }

            IObjWithSkin ObjWithSkin = null;

            // Each rescan passes only its own axis, so only that line's face pair is touched and
            // cells on the other lines are not folded twice.
            for (int X = minx_; X <= maxx_; X++)
            {
                ObjWithSkin = GetObjHere(X, yChanged, zChanged, true);
                if (ObjWithSkin != null)
                {
                    UpdateAllSixSides(X, yChanged, zChanged, ObjWithSkin, enumUpdateDirections.X);
                }
            }


            for (int Y = miny_; Y <= maxy_; Y++)
            {
                ObjWithSkin = GetObjHere(xChanged, Y, zChanged, true);
                if (ObjWithSkin != null)
                {
                    UpdateAllSixSides(xChanged, Y, zChanged, ObjWithSkin, enumUpdateDirections.Y);
                }
            }


            for (int Z = minz_; Z <= maxz_; Z++)
            {
                ObjWithSkin = GetObjHere(xChanged, yChanged, Z, true);
                if (ObjWithSkin != null)
                {
                    UpdateAllSixSides(xChanged, yChanged, Z, ObjWithSkin, enumUpdateDirections.Z);
                }
            }


            // A block still at factor 0 after its rescan, for example because no live cell remains
            // on its line, is dropped from both list and map. The ?. makes a missing block compare
            // as null, not 0, so it is skipped.
            if (backW?.DragFactor == 0f)
            {
                if (!back_l.Contains(backW))
                {
                    AdvLogger.LogError("WFT", LogOptions.DevelopersOnlyErrorLog);
                }

                back_l.Remove(backW);
                back.RemoveAt(xChanged, yChanged);
            }

            if (frontW?.DragFactor == 0f)
            {
                if (!front_l.Contains(frontW))
                {
                    AdvLogger.LogError("WFT", LogOptions.DevelopersOnlyErrorLog);
                }

                front_l.Remove(frontW);
                front.RemoveAt(xChanged, yChanged);
            }

            if (upW?.DragFactor == 0f)
            {
                if (!up_l.Contains(upW))
                {
                    AdvLogger.LogError("WFT", LogOptions.DevelopersOnlyErrorLog);
                }

                up_l.Remove(upW);
                up.RemoveAt(zChanged, xChanged);
            }

            if (downW?.DragFactor == 0f)
            {
                if (!down_l.Contains(downW))
                {
                    AdvLogger.LogError("WFT", LogOptions.DevelopersOnlyErrorLog);
                }

                down_l.Remove(downW);
                down.RemoveAt(zChanged, xChanged);
            }

            if (leftW?.DragFactor == 0f)
            {
                if (!left_l.Contains(leftW))
                {
                    AdvLogger.LogError("WFT", LogOptions.DevelopersOnlyErrorLog);
                }

                left_l.Remove(leftW);
                left.RemoveAt(zChanged, yChanged);
            }

            if (rightW?.DragFactor == 0f)
            {
                if (!right_l.Contains(rightW))
                {
                    AdvLogger.LogError("WFT", LogOptions.DevelopersOnlyErrorLog);
                }

                right_l.Remove(rightW);
                right.RemoveAt(zChanged, yChanged);
            }

            // When LCOM has NaN, the touched blocks keep their earlier distances although their
            // factors were rebuilt.
            Vector3 LCOM = Mass.LCOM;

            if (!Vectors.HasNan(LCOM))
            {
                foreach (DragBlock db in _newlyCreated)
                {
                    // Blocks at factor 0 were removed above, so their distances are not needed.
                    if (db.DragFactor == 0f) continue;
                    db.CalcDistancesFromLcom(LCOM);
                }
            }
            else
            {
                AdvLogger.LogError("NaN was found in the LCOM, so not updating the drag values for blocks on this iteration.", LogOptions.LogToCsv);
            }
        }

        /// <summary>
        /// Names the axis a scan line runs along. All is used by the full scan and updates every
        /// face pair.
        /// </summary>
        private enum enumUpdateDirections
        {
            all,
            X,
            Y,
            Z
        }

        /// <summary>
        /// Folds one live cell into the blocks of the lines through it. Negative faces get receding
        /// blocks fed dragNeg, and positive faces get approaching blocks fed dragPos. A missing
        /// block is created from this cell. Example along z with drags 2, 1 (stop), 3, 1 at z=0..3:
        /// back starts at 2, takes max(2,1)=2 at the stop and then freezes at 2 with LP at z=0.
        /// Front starts at 2, the stop sets 1, then max gives 3 and 3, ending at 3 with LP at z=3.
        /// </summary>
        private void UpdateAllSixSides(int x, int y, int z, IObjWithSkin B, enumUpdateDirections direction)
        {
            var setsAsDragstop = B.dragStopper;
            var LP = new Vector3i(x, y, z);
            DragBlock db;

            if (direction == enumUpdateDirections.all ||
                direction == enumUpdateDirections.Z)
            {
                db = back.Read(x, y);

                if (db == null)
                {
                    db = new DragBlockReceed
                    {
                        LP = LP,
                        DragStopped = setsAsDragstop,
                        DragFactor = B.dragNeg.z
                    };
                    back.Write(x, y, db);
                    back_l.Add(db);

                    // Blocks created during an incremental rescan also need distances, so they
                    // join _newlyCreated. The full scan computes distances for all blocks anyway.
                    if (direction != enumUpdateDirections.all)
                    {
                        _newlyCreated.Add(db);
                    }
                }
                else
                {
                    // A receding update leaves LP alone, so a block that was just reset takes this
                    // cell's position here. Later cells on the line keep it.
                    db.UpdateWith(B.dragNeg.z, setsAsDragstop);
                    if (db.LP == new Vector3i(-1, -1, -1))
                        db.LP = LP;
                }

                db = front.Read(x, y);

                if (db == null)
                {
                    db = new DragBlockApproach
                    {
                        LP = LP,
                        DragStopped = setsAsDragstop,
                        DragFactor = B.dragPos.z
                    };
                    front.Write(x, y, db);
                    front_l.Add(db);

                    if (direction != enumUpdateDirections.all)
                    {
                        _newlyCreated.Add(db);
                    }
                }
                else
                {
                    // An approaching block moves LP to each cell it sees, so no marker check is
                    // needed.
                    db.UpdateWith(LP, B.dragPos.z, setsAsDragstop);
                }
            }

            if (direction == enumUpdateDirections.all ||
                direction == enumUpdateDirections.X)
            {
                // Left and right are keyed (z, y), so the line varies in x.
                db = left.Read(z, y);

                if (db == null)
                {
                    db = new DragBlockReceed
                    {
                        LP = LP,
                        DragStopped = setsAsDragstop,
                        DragFactor = B.dragNeg.x
                    };
                    left.Write(z, y, db);
                    left_l.Add(db);

                    if (direction != enumUpdateDirections.all)
                    {
                        _newlyCreated.Add(db);
                    }
                }
                else
                {
                    db.UpdateWith(B.dragNeg.x, setsAsDragstop);
                    if (db.LP == new Vector3i(-1, -1, -1))
                        db.LP = LP;
                }

                db = right.Read(z, y);

                if (db == null)
                {
                    db = new DragBlockApproach
                    {
                        LP = LP,
                        DragStopped = setsAsDragstop,
                        DragFactor = B.dragPos.x
                    };
                    right.Write(z, y, db);
                    right_l.Add(db);

                    if (direction != enumUpdateDirections.all)
                    {
                        _newlyCreated.Add(db);
                    }
                }
                else
                {
                    db.UpdateWith(LP, B.dragPos.x, setsAsDragstop);
                }
            }

            if (direction == enumUpdateDirections.all ||
                direction == enumUpdateDirections.Y)
            {
                // Down and up are keyed (z, x), so the line varies in y.
                db = down.Read(z, x);

                if (db == null)
                {
                    db = new DragBlockReceed
                    {
                        LP = LP,
                        DragStopped = setsAsDragstop,
                        DragFactor = B.dragNeg.y
                    };
                    down.Write(z, x, db);
                    down_l.Add(db);

                    if (direction != enumUpdateDirections.all)
                    {
                        _newlyCreated.Add(db);
                    }
                }
                else
                {
                    db.UpdateWith(B.dragNeg.y, setsAsDragstop);
                    if (db.LP == new Vector3i(-1, -1, -1))
                        db.LP = LP;
                }

                db = up.Read(z, x);

                if (db == null)
                {
                    db = new DragBlockApproach
                    {
                        LP = LP,
                        DragStopped = setsAsDragstop,
                        DragFactor = B.dragPos.y
                    };
                    up.Write(z, x, db);
                    up_l.Add(db);

                    if (direction != enumUpdateDirections.all)
                    {
                        _newlyCreated.Add(db);
                    }
                }
                else
                {
                    db.UpdateWith(LP, B.dragPos.y, setsAsDragstop);
                }
            }
        }
    }
}

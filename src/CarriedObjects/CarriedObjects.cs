/*
 * Holds and updates the carried objects of one construct. AddObject parents each wrapper's
 * GameObject under Folder and makes itself the Carrier. It lists the wrapper unless its ruleset is
 * NotInCarrierChecking or it has no spawning block. Each RunUpdate tick applies the shrink state,
 * removes objects whose spawning block is deleted, and decides ruleset visibility. That decision
 * uses the special-view color, observation state, level of detail, block life and the clip flag
 * cached by LimitsChanged. It then runs each active object's callback. Destroy and CleanUp remove
 * objects, and the Unity work is skipped under unit testing.
 */
using System.Collections.Generic;
using SeltaVel.Core;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Timing;
using SeltaVel.Core.UniverseRepresentation;
using SeltaVel.Profiling;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using UnityEngine;
using SeltaVel.Constructs.Blocks.Parts;

namespace SeltaVel.Common.CarriedObjects
{
    public class CarriedObjects : ICarriedObjectModule
    {
        /// <summary>
        /// Passed to references' Safe properties to turn construct-space values into world space.
        /// </summary>
        public ILocalsToGlobals Transforms { get; }

        public Transform Folder { get; }
        public List<ICarriedObjectReference> Objects { get; private set; }

        /// <summary>
        /// Leaves Objects null, so no member that uses the list may be called afterwards.
        /// </summary>
        public void CleanUp()
        {
            //Work on a new list so we don't modify a list we are iterating through
            var listCopy = new List<ICarriedObjectReference>(Objects);

            foreach (var obj in listCopy)
            {
                Destroy(obj, RemovalType.Destroy);
            }

            Objects.Clear();
            Objects.TrimExcess();
            Objects = null;
        }

        /// <summary>
        /// Starts as Visible; any other state makes RunUpdate hide every object that passes the
        /// color test.
        /// </summary>
        ObservationState _observationState = ObservationState.Visible;

        public CarriedObjects(Transform folder, ILocalsToGlobals transforms)
        {
            Folder = folder;
            Objects = new List<ICarriedObjectReference>();
            Transforms = transforms;
        }

        /// <summary>
        /// The reference leaves the list even under unit testing, when the Unity side is skipped.
        /// </summary>
        public void Destroy(ICarriedObjectReference carried, RemovalType removalType)
        {
            if (!Constants.Get.IsUnitTesting)
            {
                DoTheDestroy(carried, removalType);
            }
            Objects.Remove(carried);
        }

        /// <summary>
        /// Destroy removes the GameObject through Unity's deferred Object.Destroy. Unparent
        /// detaches it and forces it active. None does nothing, which suits
        /// CarriedObjectReference.Destroy because it has already destroyed the object.
        /// </summary>
        private void DoTheDestroy(ICarriedObjectReference carried, RemovalType removalType)
        {
            if (removalType == RemovalType.Destroy)
            {
                UnityEngine.Object.Destroy(carried.ObjectItself.gameObject);
            }
            else if (removalType == RemovalType.Unparent)
            {
                carried.ObjectItself.transform.parent = null;
                carried.ObjectItself.SetActive(true);
            }
        }



        /// <summary>
        /// Only reparents under Folder; the transform is not listed or updated.
        /// </summary>
        public void AddObject(Transform T)
        {
            T.parent = Folder;
        }

        public void ObservationStateChanged(ObservationState newState)
        {
            _observationState = newState;
        }


        /// <summary>
        /// Carrier is set even for unlisted wrappers. Unlisted ones get no RunUpdate, LimitsChanged
        /// or CleanUp handling.
        /// </summary>
        public T AddObject<T>(T objectWrapper) where T : ICarriedObjectReference
        {
            if (!Constants.Get.IsUnitTesting)
            {
                UnityAdd(objectWrapper);
            }
            objectWrapper.Carrier = this;

            if (objectWrapper.Ruleset == CarriedObjectReferenceRules.NotInCarrierChecking)
            {
            }
            else if (objectWrapper.SpawningBlock == null)
            {
            }
            else
            {
                Objects.Add(objectWrapper);
            }

            return objectWrapper;
        }

        /// <summary>
        /// With no Folder it logs an error and leaves the object where it is. Otherwise it resets
        /// localScale to one after reparenting.
        /// </summary>
        private void UnityAdd(ICarriedObjectReference objectWrapper)
        {
            if (Folder == null)
            {
                AdvLogger.LogError(
                    "The transform folder has not yet been set up",
                    LogOptions.SendToAllClients);
            }
            else
            {
                objectWrapper.ObjectItself.transform.parent = Folder;
                objectWrapper.ObjectItself.transform.localScale = Vector3.one;
            }
        }

        public void RunUpdate(LevelOfDetail currentLod, bool isShrinked, ChunkCreators.SpecialBuildView specialView, ITimeStep dt)
        {
            if (P.Active)
                CarriedProfile.Instance.CarriedObjectsUpdate.Start();

            // An object stays eligible only when its threshold's integer value is at most this. A
            // threshold casting to 3 is culled while the current level casts to 2.
            int lod = (int) currentLod;

            // We call this every tick in the hope some of the ruleset checks should involve culling

            for (int i = 0, c = Objects.Count; i < c; i++)
            {
                // Shrink state is applied before the deletion check, so every listed object gets
                // it this tick.
                ICarriedObjectReference obj = Objects[i];
                obj.SetShrinkState(isShrinked);

                // Black means the current special view hides this object's block.
                Color colorLogic = ColorLogic(obj.RenderingBlock, specialView);

                if (obj.SpawningBlock.IsDeleted)
                {
                    UnityEngine.Object.Destroy(obj.ObjectItself);
                    // RemoveAt shifts later items down, so decrementing i and c makes the next
                    // pass visit the item now at i and end one sooner.
                    Objects.RemoveAt(i);
                    i--;
                    c--;
                    continue;
                }

                // NeedsToStayDispiteColors keeps an object out of color-based hiding, and
                // LimitsChanged never clips it.
                if (colorLogic == Color.black && !obj.NeedsToStayDispiteColors)
                {
                    obj.SetActiveBasedOnRuleset(false);
                }
                else
                {
                    if (obj.Ruleset == CarriedObjectReferenceRules.DestroyWhenBlockRemovedDeactivateWhenBlockDead)
                    {
                        // We cull the object if the block is dead. We assume this is a block that depends on the object being visible
                        obj.SetActiveBasedOnRuleset((_observationState ==
                                               ObservationState.Visible) && ((int) obj.LoDThreshold <= lod) &&
                                              obj.SpawningBlock.IsAlive && !obj.ClippedToInvisibility_Cached);
                    }
                    // We don't cull the object if the block is dead. We assume this is an object that does not depend on the block being visible
                    else
                    {
                        obj.SetActiveBasedOnRuleset((_observationState ==
                                            ObservationState.Visible) && ((int) obj.LoDThreshold <= lod) &&
                                           !obj.ClippedToInvisibility_Cached);
                    }
                }

                // Reads the GameObject's own flag, so an activation still in the queue does not
                // yet run the callback.
                if (obj.IsObjectActive())
                {
                    if (obj.Callback != null)
                    {
                        obj.Callback(obj, dt);
                    }
                }
            }

            if (P.Active)
                CarriedProfile.Instance.CarriedObjectsUpdate.Finish(-1f);
        }

        /// <summary>
        /// With no rendering block it returns white, so the object is never hidden by color. None
        /// and Room also keep white, and Mimic always returns black.
        /// </summary>
        public static Color ColorLogic(IRenderableInChunk obj, ChunkCreators.SpecialBuildView specialView)
        {
            Color color = Color.white;

            if (obj == null)
            {
                return color;
            }

            // No Color or Special rendering
            switch (specialView)
            {
                case ChunkCreators.SpecialBuildView.None:
                    break;
                case ChunkCreators.SpecialBuildView.Weight:
                    color = obj.GetColorBasedOnWeight(DontDisplayIf.DeadOrRenderingElsewhere);
                    break;
                case ChunkCreators.SpecialBuildView.Cost:
                    color = obj.GetColorBasedOnCost(DontDisplayIf.DeadOrRenderingElsewhere);
                    break;
                case ChunkCreators.SpecialBuildView.Drag:
                    color = obj.GetColorBasedOnDrag(DontDisplayIf.DeadOrRenderingElsewhere);
                    break;
                case ChunkCreators.SpecialBuildView.NoStructural:
                    color = obj.GetColorBasedOnStructural(DontDisplayIf.Dead);
                    break;
                case ChunkCreators.SpecialBuildView.Important:
                    color = obj.GetColorBasedOnImportance(DontDisplayIf.Dead);
                    break;
                case ChunkCreators.SpecialBuildView.Room:
                    break;
                case ChunkCreators.SpecialBuildView.Surface:
                    color = obj.GetColorBasedOnSurface(DontDisplayIf.DeadOrRenderingElsewhere);
                    break;
                case ChunkCreators.SpecialBuildView.Mimic:
                    color = Color.black;
                    break;
            }

            return color;
        }

        /// <summary>
        /// Clip flags are only cached here and take effect on the next RunUpdate. Objects with
        /// AllowCutawayClipping off keep whatever flag they had.
        /// </summary>
        public void LimitsChanged(Limits xLim, Limits yLim, Limits zLim)
        {
            foreach (ICarriedObjectReference obj in Objects)
            {
                if (obj.AllowCutawayClipping)
                {
                    Vector3 localPos = obj.LocalInVehiclePosition;

                    // Hidden when any one axis limit hides the matching coordinate of the object's
                    // position in its parent's frame.
                    if (!obj.NeedsToStayDispiteColors && (xLim.IsHidden(localPos.x) || yLim.IsHidden(localPos.y) ||
                                                          zLim.IsHidden(localPos.z)))
                    {
                        obj.ClippedToInvisibility_Cached = true;
                    }
                    else
                    {
                        obj.ClippedToInvisibility_Cached = false;
                    }
                }
            }
        }
    }
}

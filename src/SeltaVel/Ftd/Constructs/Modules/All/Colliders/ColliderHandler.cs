/*
 * Owns a list of colliders and keeps each collider's layer and enabled flag matching the handler's
 * own values. A change to either value is pushed to every collider in the list, and colliders
 * added later receive the current values. Removed colliders are finished and, outside unit tests,
 * returned to the dynamic collider pool. CleanUp removes everything and sets the list to null,
 * after which Count, Add and the setters can no longer be used.
 */
using System.Collections.Generic;
using SeltaVel.Common.Colliders;
using SeltaVel.Core;
using SeltaVel.Core.Pooling;
using SeltaVel.Core.Unity;
using SeltaVel.Profiling;

namespace SeltaVel.Ftd.Constructs.Modules.All.Colliders
{
    public class ColliderHandler : IColliderHandler
    {
        public Layers CurrentLayer { get; private set; }
        public int Count => ColliderList.Count;
        public bool Enabled { get; private set; }
        public List<IBigCollider> ColliderList { get; private set; } = new List<IBigCollider>();
        public ColliderHandler()
        {
            Enabled = false;
        }

        /// <summary>
        /// Returns false and touches nothing when the state is unchanged, and returns true after
        /// pushing the new state to every collider.
        /// </summary>
        public bool SetEnabled(bool enabledOrNot)
        {
            if (Enabled == enabledOrNot) return false;

            if (P.Active) ColliderProfile.Instance.ActivateDeactivate.Start();

            Enabled = enabledOrNot;

            for (var index = 0; index < ColliderList.Count; index++)
                ColliderList[index].SetEnabled(enabledOrNot);

            if (P.Active) ColliderProfile.Instance.ActivateDeactivate.Finish();

            return true;
        }

        public void SetLayer(Layers newLayer)
        {
            if (CurrentLayer == newLayer) return;

            CurrentLayer = newLayer;

            for (var index = 0; index < ColliderList.Count; index++)
                ColliderList[index].SetLayer(newLayer);
        }

        public void Add(IBigCollider newCollider)
        {
            newCollider.SetLayer(CurrentLayer);
            newCollider.SetEnabled(Enabled);
            ColliderList.Add(newCollider);
        }

        public void Remove(IBigCollider toRemove)
        {
            toRemove.FinishedWith();
            ColliderList.Remove(toRemove);

            if (!Constants.Get.IsUnitTesting)
            {
                // The as cast hands the pool null for any collider that is not a BigCollider.
                Pooler.GetPool<DynamicColliderPool>().ReceiveCollider(toRemove as BigCollider);
            }
        }

        public void CleanUp()
        {
            if (ColliderList.Count > 0)
            {
                // Iterates over a copy because Remove takes items out of ColliderList during the
                // loop.
                var colliderList = new List<IBigCollider>(ColliderList);

                foreach (var collider in colliderList)
                {
                    Remove(collider);
                }

                if (ColliderList.Count > 0)
                {
                    Core.Logger.AdvLogger.LogWarning($"Why are there {ColliderList.Count} colliders still here? I thought we just removed them all.");
                }
            }

            ColliderList.Clear();
            ColliderList.TrimExcess();
            ColliderList = null;
        }
    }
}

/*
 * Groups IBigCollider instances: Add and Remove, Count and ColliderList, plus a Layers setting and
 * an enabled switch, readable through CurrentLayer and Enabled.
 */
using SeltaVel.Common.Colliders;
using SeltaVel.Core.Unity;
using System.Collections.Generic;

namespace SeltaVel.Ftd.Constructs.Modules.All.Colliders
{
    public interface IColliderHandler
    {
        void SetLayer(Layers newLayer);
        int Count { get; }
        List<IBigCollider> ColliderList { get; }
        void Add(IBigCollider newCollider);
        void Remove(IBigCollider oldCollider);
        bool SetEnabled(bool enabledOrNot);
        Layers CurrentLayer { get; }
        bool Enabled { get; }
    }
}

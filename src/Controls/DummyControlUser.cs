/*
 * Stands in for a control owner with fixed answers: forwards along +x, five units behind the
 * centre of mass, priority 1 and no responder neighbours. Properties without initialisers return
 * their type's default value.
 */
using SeltaVel.Core.Types;
using UnityEngine;

// ReSharper disable once CheckNamespace

namespace SeltaVel.Common.Controls
{
    public class DummyControlUser : IControlUser
    {
        public Vector3i LocalPosition { get; }

        public Vector3i LocalPropulsionForwards => new Vector3i(1, 0, 0);

        public Quaternion LocalRotation { get; }

        public Vector3 GameWorldPosition { get; }

        public Vector3 GetPositionRelativeToCentreOfMass()
        {
            return new Vector3(-5,0,0);
        }

        public Vector3 GetPositionRelativeToCentreOfMassOfMainHull()
        {
            return new Vector3(-5, 0, 0);
        }

        public float GetPriority()
        {
            return 1;
        }

        /// <summary>
        /// Because this returns null, ResponderSpread finds no neighbour, and a spread from a
        /// module owned by this user stops at once.
        /// </summary>
        public AdvRespondingModule GetResponderNeighbour(Vector3i direction, int identifier)
        {
            return null;
        }

        public bool IsOnSubConstructable { get; }

        public Vector3i LocalForward { get; } = new Vector3i(1, 0, 0);

        public string Name { get; } = "Name";
    }
}

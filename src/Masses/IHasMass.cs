/*
 * Reports parts' total Mass, an alive state and a computed local Vector3 position.
 */
using SeltaVel.Core.Units;
using UnityEngine;

namespace SeltaVel.Common.Masses
{
    public interface IHasMass
    {
        Mass GetTotalMassOfParts();
        bool IsAlive
        {
            get;
        }

        Vector3 CalculateLocalPosition();
    }
}

/*
 * Interfaces for a drag calculator: one that exposes its Drags result, and a callback that reports
 * a changed cell.
 */
using SeltaVel.Common.Modules;
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.Drag
{
    public interface ISkinCalc : IMainConstructModule, ISkinCalcRestricted
    {
    }

    public interface ISkinCalcRestricted
    {
        Drags Drags();
    }

    public interface ISkinCallback
    {
        void ElementChanged(Vector3i internalIndex);
    }
}

/*
 * The same LCOM, GCOM and TotalMass getters as IModuleMass, without MassLcom or TransformToGcom.
 */
using SeltaVel.Core.Units;
using UnityEngine;

namespace SeltaVel.Common.Masses
{
    public interface ITotalMass
    {
        Vector3 LCOM
        {
            get;
        }

        Vector3 GCOM
        {
            get;
        }

        Mass TotalMass
        {
            get;
        }
    }
}

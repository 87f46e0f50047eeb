/*
 * Exposes a MassLCOM value, LCOM and GCOM vectors and TotalMass; TransformToGcom takes an LCOM
 * vector and returns a GCOM one.
 */
using SeltaVel.Core.Units;
using UnityEngine;

namespace SeltaVel.Common.Masses
{
    public interface IModuleMass
    {
        MassLCOM MassLcom
        {
            get;
        }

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

        Vector3 TransformToGcom(Vector3 lcom);
    }
}

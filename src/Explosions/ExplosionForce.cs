/*
 * Holds an explosion's position, force magnitude, radius, magnitude at a position and direction as
 * settable values, with no logic.
 */
namespace SeltaVel.Common.Explosions
{
  using UnityEngine;

  public class ExplosionForce
  {
    public Vector3 Position { get; set; }

    public float ForceMagnitude { get; set; }

    public float ExplosionRadius { get; set; }

    public float ForceMagnitudeAtPosition { get; set; }

    public Vector3 Direction { get; set; }
  }
}

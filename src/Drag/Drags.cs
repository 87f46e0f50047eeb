/*
 * Holds the drag values for one construct: angular drag coefficient, cross sections, local, air
 * and global drag forces, and per-axis points where drag is applied.
 */
using UnityEngine;

namespace SeltaVel.Common.Drag
{
    public class Drags
    {
        public float RigidbodyAngularDragCoefficient {get; set;}

        public Vector3 DragCrossSections {get; set;}

        public Vector3 LocalDragForces    { get; set; }
        public Vector3 LocalAirDragForces  { get; set; }
        public Vector3 GlobalDragForces   { get; set; }

        /// <summary>
        /// Each axis has its own application point, given in world space here and in local space
        /// below.
        /// </summary>
        public Vector3 GlobalPositionOfZDragApplication {get; set;}
        public Vector3 GlobalPositionOfYDragApplication {get; set;}
        public Vector3 GlobalPositionOfXDragApplication {get; set;}

        public Vector3 LocalPositionOfZDragApplication { get; set; }
        public Vector3 LocalPositionOfYDragApplication { get; set; }
        public Vector3 LocalPositionOfXDragApplication { get; set; }
    }
}

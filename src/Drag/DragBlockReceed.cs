/*
 * Drag block for a negative face. It is fed cells in ascending order, and only the factor-only
 * update is in use.
 */
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.Drag
{
    public class DragBlockReceed : DragBlock
    {

        public override void UpdateWith(Vector3i newLP, float newDragFactor, bool newDragStop)
        {
            Debug.LogError("Not enabled..");
        }


        /// <summary>
        /// The factor is raised before the stop flag is set, so the first stop cell's own factor
        /// counts. After that cell the factor is frozen and LP is left as it was.
        /// </summary>
        public override void UpdateWith(float newDragFactor, bool newDragStop)
        {
            if (!DragStopped)
            {
                DragFactor = Mathf.Max(DragFactor, newDragFactor);
            }

            if (newDragStop)
            {
                DragStopped = true;
            }
        }
    }
}

/*
 * Drag block for a positive face. It is fed cells in ascending order along its line, so its
 * position ends at the last cell scanned.
 */
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.Drag
{
    public class DragBlockApproach: DragBlock
    {
        public override void UpdateWith(float newDragFactor, bool newDragStop)
        {
            Debug.LogError("Not enabled..");
        }

        /// <summary>
        /// A stop cell replaces the factor, and may lower it. Other cells keep the maximum, so the
        /// result is the largest factor from the last stop cell to the line's end. LP always moves
        /// to the newest cell.
        /// </summary>
        public override void UpdateWith(Vector3i newLP, float newDragFactor, bool newDragStop)
        {

            if (newDragStop)
            {
                DragFactor = newDragFactor;
                DragStopped = true;
            }
            else
            {
                DragFactor = Mathf.Max(DragFactor, newDragFactor);
            }
           
            LP = newLP;
        }
    }
}

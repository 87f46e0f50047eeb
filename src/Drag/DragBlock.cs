/*
 * Base type for one drag block: the drag state of one line of cells, seen from one face of a
 * construct. It holds the line's cell position, the strongest drag factor found and whether a drag
 * stopper was reached. From these it derives yaw, pitch and roll distances.
 */
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.Drag
{
    public abstract class DragBlock
    {
        public Vector3i  LP              {get; set;}
        public bool      DragStopped     {get; set;}
        public float     DragFactor      {get; set;}

        public         float YawDist  {get; set;}
        public         float RollDist {get; set;}
        public         float PitchDist {get; set;}

        
        public virtual void UpdateWith(Vector3i newLP, float dragFactor, bool dragStop)
        {
            
        }

        public virtual void UpdateWith(float dragFactor, bool dragStop)
        {
           
        }


        /// <summary>
        /// Sets the block to a blank state before its line is rescanned. Drag factor 0 lets the
        /// maximum build up again, the cleared stop flag lets receding blocks accept values, and LP
        /// (-1,-1,-1) is the marker SkinCalc replaces with the first cell it meets.
        /// </summary>
        public void Reset()
        {
            LP = new Vector3i(-1, -1, -1);
            DragStopped = false;

            DragFactor = 0;
        }


        /// <summary>
        /// Each distance is the position's offset from LCOM in the plane across one rotation axis,
        /// times DragFactor. Yaw uses x and z, pitch uses y and z, and roll uses x and y. Example:
        /// LP (0,0,0), LCOM (3,0,4) and factor 2 give yaw 10, pitch 8 and roll 6.
        /// </summary>
        public void CalcDistancesFromLcom(Vector3 LCOM)
        {
            float xDiff = LCOM.x - LP.x;
            float yDiff = LCOM.y - LP.y;
            float zDiff = LCOM.z - LP.z;

            xDiff *= xDiff;
            yDiff *= yDiff;
            zDiff *= zDiff;

            YawDist = Mathf.Sqrt(xDiff + zDiff) * DragFactor;
            PitchDist = Mathf.Sqrt(yDiff + zDiff) * DragFactor;
            RollDist = Mathf.Sqrt(xDiff + yDiff) * DragFactor;
        }
    }
}

/*
 * Copies one module's settings onto every connected neighbour with the same Identifier, flooding
 * outward along the six axis directions. Spread(obj) takes the copy, stamps a new random spreadID
 * and starts the walk. Each pasted module receives that ID, and a module that already carries it
 * is not visited again.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Types;

namespace SeltaVel.Common.Controls.AdvStimulii
{
    public static class AdvControlSpread
    {
        public static void Spread(this AdvStimuliiModule obj)
        {
            CopyPaster.Copy(obj);
            obj.spreadID = UnityEngine.Random.Range(0, 100000);
            Spread(obj, Vector3i.zero);
        }

        public static void Spread(this AdvStimuliiModule obj, Vector3i direction)
        {
            var other = obj.User.GetNeighbour(direction, obj.Identifier);
            // The zero direction passes even when the IDs match, because the starting module has
            // just been given the new ID.
            if (other != null && (other.spreadID != obj.spreadID || direction == Vector3i.zero))
            {
                
                
                CopyPaster.Paste(other);
                other.spreadID = obj.spreadID;
                other.Spread(Vector3i.up);
                other.Spread(Vector3i.down);
                other.Spread(Vector3i.right);
                other.Spread(Vector3i.left);
                other.Spread(Vector3i.forward);
                other.Spread(Vector3i.back);
            }
        }
    }
}

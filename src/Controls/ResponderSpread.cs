/*
 * Copies one responder owner's settings to every connected owner of the same type. Spread() copies
 * from the starting owner and stamps a random ID and owner type. The directional overload then
 * floods outward in six directions, pasting onto each matching neighbour.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.Controls
{
    public static class ResponderSpread
    {
        public static void Spread(this AdvRespondingModule obj)
        {
            RootCopyPaster.Copy(obj.User);
            // Random.Range with ints excludes the upper bound, so IDs run from 0 to 99999.
            obj.spreadID = Random.Range(0, 100000);
            obj.spreadType = obj.User.GetType();
            Spread(obj, Vector3i.zero);
        }

        public static void Spread(this AdvRespondingModule obj, Vector3i direction)
        {
            AdvRespondingModule neighbour = obj.User.GetResponderNeighbour(direction, obj.Identifier);
            // The zero-offset lookup is exempt from the ID check, because the starting module
            // already carries the new ID.
            if (neighbour != null && (neighbour.spreadID != obj.spreadID || direction == Vector3i.zero) &&
                obj.spreadType == neighbour.User.GetType())
            {
                RootCopyPaster.Paste(neighbour.User);
                // Stamping before recursing ends the recursion: a module reached again by another
                // path fails the ID test.
                neighbour.spreadID = obj.spreadID;
                neighbour.spreadType = obj.spreadType;
                neighbour.Spread(Vector3i.up);
                neighbour.Spread(Vector3i.down);
                neighbour.Spread(Vector3i.right);
                neighbour.Spread(Vector3i.left);
                neighbour.Spread(Vector3i.forward);
                neighbour.Spread(Vector3i.back);
            }
        }
    }
}

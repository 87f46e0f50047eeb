/*
 * Wraps the list of held vehicle keys so callers can ask whether one key, or two together, are
 * held. Any query that matches latches SomethingDone to true, and nothing resets it.
 */
using System.Collections.Generic;
using SeltaVel.PlayerProfiles;

namespace SeltaVel.Common.Controls
{
    public class KeySet
    {
        /// <summary>
        /// Stored by reference, so later changes to the caller's list show up in queries.
        /// </summary>
        private readonly List<KeyInputsForVehicles> _keys;

        public KeySet(List<KeyInputsForVehicles> keys)
        {
            _keys = keys;
        }

        public bool Both(KeyInputsForVehicles a, KeyInputsForVehicles b)
        {
            if (_keys.Contains(a) && _keys.Contains(b))
            {
                SomethingDone = true;
                return true;
            }

            return false;
        }

        public bool Is(KeyInputsForVehicles a)
        {
            bool result = _keys.Contains(a);
            if (result)
            {
                SomethingDone = true;
            }

            return result;
        }

        public bool SomethingDone { get; private set; }
    }
}

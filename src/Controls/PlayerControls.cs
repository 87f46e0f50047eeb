/*
 * Collects the vehicle key inputs currently held by polling the key map from the player's profile,
 * one enum value at a time, and returns the hits as a list.
 */
using System.Collections.Generic;
using SeltaVel.PlayerProfiles;

namespace SeltaVel.Common.Controls
{
    public class PlayerControls
    {
        public static bool RunTheseCommands(List<KeyInputsForVehicles> pressedKeys, IThingToControl activeController)
        {
            return true;
        }

        public static List<KeyInputsForVehicles> HarvestIntensionsFromKeyboard()
        {
            // Starts empty, so when nothing is held the caller gets an empty list rather than
            // null.
            List<KeyInputsForVehicles> presses = new List<KeyInputsForVehicles>();
            VehicleKeyMap keys = ProfileManager.Instance.GetModule<VehicleKeyMap>();
            // The same default ModifierAllows value is passed to every key check.
            ModifierAllows allows = default(ModifierAllows);

            // Adds a key only when the map reports it held (StayHold event). It captures keys,
            // allows and presses from the enclosing method.
            void dg(KeyInputsForVehicles type)
            {
                if (keys.IsKey(type, KeyInputEventType.StayHold, allows))
                {
                    presses.Add(type);
                }
            }

            // The calls below cover every value from 0 to 47 exactly once, so the list holds no
            // duplicates. Its order follows these calls, not numeric order.
            dg((KeyInputsForVehicles)4);
            dg((KeyInputsForVehicles)5);
            dg((KeyInputsForVehicles)2);
            dg((KeyInputsForVehicles)3);
            dg((KeyInputsForVehicles)0);
            dg((KeyInputsForVehicles)1);
            dg((KeyInputsForVehicles)6);
            dg((KeyInputsForVehicles)7);
            dg((KeyInputsForVehicles)8);
            dg((KeyInputsForVehicles)9);
            dg((KeyInputsForVehicles)10);
            dg((KeyInputsForVehicles)11);
            dg((KeyInputsForVehicles)12);
            dg((KeyInputsForVehicles)13);
            dg((KeyInputsForVehicles)14);
            dg((KeyInputsForVehicles)15);
            dg((KeyInputsForVehicles)16);
            dg((KeyInputsForVehicles)21);
            dg((KeyInputsForVehicles)22);
            dg((KeyInputsForVehicles)19);
            dg((KeyInputsForVehicles)20);
            dg((KeyInputsForVehicles)17);
            dg((KeyInputsForVehicles)18);
            dg((KeyInputsForVehicles)23);
            dg((KeyInputsForVehicles)24);
            dg((KeyInputsForVehicles)25);
            dg((KeyInputsForVehicles)26);
            dg((KeyInputsForVehicles)27);
            dg((KeyInputsForVehicles)28);
            dg((KeyInputsForVehicles)29);
            dg((KeyInputsForVehicles)30);
            dg((KeyInputsForVehicles)31);
            dg((KeyInputsForVehicles)32);
            dg((KeyInputsForVehicles)33);
            dg((KeyInputsForVehicles)45);
            dg((KeyInputsForVehicles)35);
            dg((KeyInputsForVehicles)37);
            dg((KeyInputsForVehicles)40);
            dg((KeyInputsForVehicles)39);
            dg((KeyInputsForVehicles)41);
            dg((KeyInputsForVehicles)43);
            dg((KeyInputsForVehicles)46);
            dg((KeyInputsForVehicles)42);
            dg((KeyInputsForVehicles)47);
            dg((KeyInputsForVehicles)34);
            dg((KeyInputsForVehicles)38);
            dg((KeyInputsForVehicles)44);
            dg((KeyInputsForVehicles)36);
            return presses;
        }
    }
}

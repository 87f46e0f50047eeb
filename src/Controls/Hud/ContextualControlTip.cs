/*
 * Builds on-screen control hints that pair a button texture and a grid cell with the key text
 * bound to one or two vehicle inputs. ContextualControlTips collects these hints into a grid,
 * growing Rows and Columns as tips are added, and Squeeze later shifts every tip so the grid
 * starts at cell zero.
 */
using System;
using System.Collections.Generic;
using SeltaVel.PlayerProfiles;
using UnityEngine;

namespace SeltaVel.Common.Controls.Hud
{
    public class ContextualControlTip
    {
        public Texture2D Texture { get; }
        public int X { get; set; }
        public int Y { get; set; }
        public bool Used { get; }
        public KeyCode Key { get; }
        public string KeyString { get; }

        private static readonly VehicleKeyMap _keys;

        /// <summary>
        /// Runs once, before the first tip is built, so every tip reads its bindings from the same
        /// VehicleKeyMap module fetched from the profile manager.
        /// </summary>
        static ContextualControlTip()
        {
            _keys = ProfileManager.Instance.GetModule<VehicleKeyMap>();
        }

        public ContextualControlTip(Texture2D buttonSymbol, int x, int y, KeyInputsForVehicles codedInput)
        {
            Texture = buttonSymbol;
            X = x;
            Y = y;
            Used = _keys.IsKey(codedInput);
            Key = _keys.GetKeyDef(codedInput).Key;
            KeyString = UnityKeyDescriptions.Convert(Key);
        }

        public ContextualControlTip(Texture2D buttonSymbol, int x, int y, KeyInputsForVehicles codedInputA, KeyInputsForVehicles codedInputB)
        {
            Texture = buttonSymbol;
            X = x;
            Y = y;
            // Both inputs must be bound for the combined tip to count as used. Key keeps only the
            // first input's key, while KeyString shows both keys joined with a plus.
            Used = _keys.IsKey(codedInputA) && _keys.IsKey(codedInputB);
            Key = _keys.GetKeyDef(codedInputA).Key;
            var Key2 = _keys.GetKeyDef(codedInputB).Key;
            KeyString = UnityKeyDescriptions.Convert(Key) + "+" + UnityKeyDescriptions.Convert(Key2);
        }
    }

    public class ContextualControlTips
    {

        public int Rows { get; set; }
        public int Columns { get; set; }

        public List<ContextualControlTip> Tips { get; private set; } = new List<ContextualControlTip>();     

        public void Add(ContextualControlTip controlTip)
        {
            Tips.Add(controlTip);
            // Rows and Columns are counts, so a tip at X 2, Y 4 makes Columns at least 3 and Rows
            // at least 5.
            Rows = Math.Max(Rows, controlTip.Y+1);
            Columns = Math.Max(Columns, controlTip.X+1);
        }

        public void Squeeze()
        {
            if (Tips.Count == 0)
                return;

            int minx = 1000;
            int miny = 1000;

            foreach (ContextualControlTip tip in Tips)
            {
                minx = Math.Min(minx, tip.X);
                miny = Math.Min(miny, tip.Y);
            }

            // Example: tips at (3,2) and (5,4) give Columns 6 and Rows 5. Subtracting the minimums
            // 3 and 2 moves the tips to (0,0) and (2,2) and leaves Columns 3 and Rows 3.
            foreach (ContextualControlTip tip2 in Tips)
            {
                tip2.X -= minx;
                tip2.Y -= miny;
            }

            Rows -= miny;
            Columns -= minx;

        }

    }
}

/*
 * A profile module saved as profile.customisation. It holds four live fleet colours, four colour
 * slots, a name and protected flag per slot, and emblem flags. Slot 0 is the cached set, and slots
 * 1 to 3 map to FleetColorsSaved entries 0 to 2. Colour changes made through SetFleetColor or
 * ApplyTheCache end in UpdateFactionWithChanges, which does nothing here and is left for
 * subclasses to override.
 */
using System;
using SeltaVel.Core.Help;
using UnityEngine;

namespace SeltaVel.PlayerProfiles
{
    public class MCustomisation_Abstract : ProfileModule<MCustomisation_Abstract.InternalData>
    {
        public override ModuleType ModuleType => ModuleType.Cosmetic;

        protected override string FilenameAndExtension => "profile.customisation";

        public void CacheOurColors(int index)
        {
            for (int i = 0; i < 4; i++)
                SavedFleetColors(index, i, FleetColors[i]);
        }

        /// <summary>
        /// Copies the colour values one by one into the current array rather than sharing the
        /// slot's array, so later edits to FleetColors leave the slot untouched.
        /// </summary>
        public void ApplyTheCache(int index)
        {
            for (int i = 0; i < 4; i++)
                FleetColors[i] = SavedFleetColors(index)[i];

            UpdateFactionWithChanges();
        }

        public Color[] FleetColors
        {
            get => Internal.FleetColors;
            set => Internal.FleetColors = value;
        }

        /// <summary>
        /// Index 0 returns FleetColorsCached and index 1 returns FleetColorsSaved[0]; any index
        /// outside 0 to 3 throws.
        /// </summary>
        public Color[] SavedFleetColors(int index)
        {
            if (index == 0)
                return Internal.FleetColorsCached;
            else
                return Internal.FleetColorsSaved[index - 1];
        }

        
        public void SavedFleetColors(int index, int colorId, Color colorToSet)
        {
            if (index == 0)
                Internal.FleetColorsCached[colorId] = colorToSet;
            else
                Internal.FleetColorsSaved[index - 1][colorId] = colorToSet;
        }
       
        

        /// <summary>
        /// An unnamed slot 2 reads as "Custom 2".
        /// </summary>
        public string GetName(int index)
        {
            if (String.IsNullOrEmpty(Internal.Name[index]))
                return ("Custom " + index);
            else
                return Internal.Name[index];
        }

        public void SaveName(int index, string newName)
        {
           Internal.Name[index] = newName.ShortenString(16);
        }

        public bool isProtected(int index)
        {
            return Internal.Protected[index];
        }

         public void setProtected(int index, bool newState)
          {
              Internal.Protected[index] = newState;
          }
        
       

        public CharacterSheetFlags Flags
        {
            get => Internal.Flags;
            set => Internal.Flags = value;
        }

        /// <summary>
        /// Starts the emblem downloads, because the loaded URLs were set without going through the
        /// setters.
        /// </summary>
        public override void PostLoad(LoadStatus loadStatus)
        {
            Flags.PostLoadInitiate();
        }

        public void SetFleetColor(int i, Color col)
        {
            // Out-of-range indices are ignored silently, and no update is triggered for them.
            if (i < 0 || i >= 4) return;

            FleetColors[i] = col;

            UpdateFactionWithChanges();
        }

        public virtual void UpdateFactionWithChanges()
        {
        }

        

        public class InternalData
        {
            public const int NB_SAVED_FLEET_COLORS = 4;
            public Color[] FleetColors { get; set; } = new Color[4];
            public Color[] FleetColorsCached { get; set; } = new Color[4];
            /// <summary>
            /// Holds three arrays, since slot 0 lives in FleetColorsCached; the constructor fills
            /// each array with four colours.
            /// </summary>
            public Color[][] FleetColorsSaved { get; set; } = new Color[NB_SAVED_FLEET_COLORS - 1][];

            public CharacterSheetFlags Flags { get; set; } = new CharacterSheetFlags();

            public string[] Name { get; set; } = new string[4];
            public bool[] Protected { get; set; } = new bool[4];
            public InternalData()
            {
                for (int i = 0; i < FleetColorsSaved.Length; i++)
                {
                    FleetColorsSaved[i] = new Color[4];
                }
                // Slot 0 starts protected, and the other slots start unprotected.
                Protected[0] = true;
            }
        }
    }
}

/*
 * Supplies icon textures from Unity's Resources folder under the R_IconFinder path in two separate
 * ways. An IconFinder instance loads two consumable textures in its constructor and hands them
 * back through GetIcon, keyed by the Icon enum. A long set of static TexLoader fields is built
 * when the class is first initialised, each wrapping one resource path for a control-key,
 * direction or ammo icon. Callers read those static fields directly without an instance. The two
 * mechanisms share nothing but the resource folder.
 */
using SeltaVel.Core.ResourceAccess;

namespace AssetLoading
{
    public class IconFinder
    {
        /// <summary>
        /// Loads both textures with Resources.Load, which yields null when no Texture2D exists at
        /// the path; GetIcon then returns null for that icon.
        /// </summary>
        public IconFinder()
        {
            // The flag is an instance field that starts false, so this branch runs for each new
            // IconFinder, and each instance fills its own pair of texture fields.
            if (!initiated)
            {
                initiated = true;
                LightningBoltPower = UnityEngine.Resources.Load<UnityEngine.Texture2D>("R_IconFinder/consumables-power2");
                Engine = UnityEngine.Resources.Load<UnityEngine.Texture2D>("R_IconFinder/consumables-power3");
            }
        }

        private bool initiated = false;

        /// <summary>
        /// Maps an Icon value to a texture loaded by the constructor. Any enum value without a case
        /// here, and any texture that failed to load, comes back as null, so callers must check the
        /// result before drawing.
        /// </summary>
        public UnityEngine.Texture2D GetIcon(Icon type)
        {
            // Starts as null so that an unmatched enum value falls through the switch and returns
            // null.
            UnityEngine.Texture2D Texture = null;


            switch (type)
            {
                case Icon.LightningBoltPower:
                    Texture = LightningBoltPower;
                    break;
                case Icon.Engine:
                    Texture = Engine;
                    break;

            }

            return Texture;
        }

        /// <summary>
        /// Filled only by the constructor and read only by GetIcon.
        /// </summary>
        private UnityEngine.Texture2D LightningBoltPower;
        private UnityEngine.Texture2D Engine;

        /// <summary>
        /// Each TexLoader below is created during static initialisation of IconFinder, one per
        /// resource path, and is shared by every caller through its static field. How and when the
        /// texture is actually loaded is left to TexLoader.
        /// </summary>
        public static TexLoader AirMainPropulsionUp_Key = new TexLoader("R_IconFinder/ttAirForwards");
        public static TexLoader AirMainPropulsionDown_Key = new TexLoader("R_IconFinder/ttAirBackwards");
        public static TexLoader AirRollLeft_Key = new TexLoader("R_IconFinder/ttAirRollLeft");
        public static TexLoader AirRollRight_Key = new TexLoader("R_IconFinder/ttAirRollRight");
        public static TexLoader AirNoseUp_Key = new TexLoader("R_IconFinder/ttAirNoseUp");
        public static TexLoader AirNoseDown_Key = new TexLoader("R_IconFinder/ttAirNoseDown");
        public static TexLoader AirYawLeft_Key = new TexLoader("R_IconFinder/ttAirYawLeft");
        public static TexLoader AirYawRight_Key = new TexLoader("R_IconFinder/ttAirYawRight");
        public static TexLoader WaterMainPropulsionUp_Key = new TexLoader("R_IconFinder/ttWaterForwards");
        public static TexLoader WaterMainPropulsionDown_Key = new TexLoader("R_IconFinder/ttWaterBackwards");
        public static TexLoader WaterYawLeft_Key = new TexLoader("R_IconFinder/ttWaterLeft");
        public static TexLoader WaterYawRight_Key = new TexLoader("R_IconFinder/ttWaterRight");
        public static TexLoader WaterMastLeft_Key = new TexLoader("R_IconFinder/ttWaterMastLeft");
        public static TexLoader WaterMastRight_Key = new TexLoader("R_IconFinder/ttWaterMastRight");
        public static TexLoader WaterRaiseSail_Key = new TexLoader("R_IconFinder/ttWinchUp");
        public static TexLoader WaterLowerSail_Key = new TexLoader("R_IconFinder/ttWinchDown");
        public static TexLoader WaterHydrofoilUp_Key = new TexLoader("R_IconFinder/ttHydrofoilsUp");
        public static TexLoader WaterHydrofoilDown_Key = new TexLoader("R_IconFinder/ttHydrofoilsDown");
        /// <summary>
        /// The keys from here on pair one field with one resource file named by the same suffix;
        /// for example, B_Key reads R_IconFinder/ttB.
        /// </summary>
        public static TexLoader A_Key = new TexLoader("R_IconFinder/ttA");
        public static TexLoader B_Key = new TexLoader("R_IconFinder/ttB");
        public static TexLoader C_Key = new TexLoader("R_IconFinder/ttC");
        public static TexLoader D_Key = new TexLoader("R_IconFinder/ttD");
        public static TexLoader E_Key = new TexLoader("R_IconFinder/ttE");
        public static TexLoader SecondaryPlus_Key = new TexLoader("R_IconFinder/ttSecondaryPlus");
        public static TexLoader SecondaryMinus_Key = new TexLoader("R_IconFinder/ttSecondaryMinus");
        public static TexLoader TertiaryPlus_Key = new TexLoader("R_IconFinder/ttTertiaryPlus");
        public static TexLoader TertiaryMinus_Key = new TexLoader("R_IconFinder/ttTertiaryMinus");
        public static TexLoader FortressForward_Key = new TexLoader("R_IconFinder/ttFortressForwards");
        public static TexLoader FortressBackwards_Key = new TexLoader("R_IconFinder/ttFortressBackwards");
        public static TexLoader FortressYawRight_Key = new TexLoader("R_IconFinder/ttFortressYawRight");
        public static TexLoader FortressYawLeft_Key = new TexLoader("R_IconFinder/ttFortressYawLeft");
        public static TexLoader FortressStrafeRight_Key = new TexLoader("R_IconFinder/ttFortressStrafeRight");
        public static TexLoader FortressStrafeLeft_Key= new TexLoader("R_IconFinder/ttFortressStrafeLeft");
        public static TexLoader FortressUp_Key = new TexLoader("R_IconFinder/ttFortressUp");
        public static TexLoader FortressDown_Key = new TexLoader("R_IconFinder/ttFortressDown");
        public static TexLoader T_Key = new TexLoader("R_IconFinder/ttT");
        public static TexLoader G_Key = new TexLoader("R_IconFinder/ttG");
        public static TexLoader Y_Key = new TexLoader("R_IconFinder/ttY");
        public static TexLoader H_Key = new TexLoader("R_IconFinder/ttH");
        public static TexLoader U_Key = new TexLoader("R_IconFinder/ttU");
        public static TexLoader J_Key = new TexLoader("R_IconFinder/ttJ");
        public static TexLoader I_Key = new TexLoader("R_IconFinder/ttI");
        public static TexLoader K_Key = new TexLoader("R_IconFinder/ttK");
        public static TexLoader O_Key = new TexLoader("R_IconFinder/ttO");
        public static TexLoader L_Key = new TexLoader("R_IconFinder/ttL");
        public static TexLoader Left_Key = new TexLoader("R_IconFinder/ttLeft");
        public static TexLoader Right_Key = new TexLoader("R_IconFinder/ttRight");
        public static TexLoader Up_Key = new TexLoader("R_IconFinder/ttUp");
        public static TexLoader Down_Key = new TexLoader("R_IconFinder/ttDown");
        public static TexLoader SpinUp_Key = new TexLoader("R_IconFinder/ttSpinUp");
        public static TexLoader SpinDown_Key = new TexLoader("R_IconFinder/ttSpinDown");
        public static TexLoader SpinForwards_Key = new TexLoader("R_IconFinder/ttSpinForwards");
        public static TexLoader SpinBackwards_Key = new TexLoader("R_IconFinder/ttSpinBackwards");
        public static TexLoader SpinYawLeft_Key = new TexLoader("R_IconFinder/ttSpinYawLeft");
        public static TexLoader SpinYawRight_Key = new TexLoader("R_IconFinder/ttSpinYawRight");
        public static TexLoader Stop_Key = new TexLoader("R_IconFinder/ttStop");

        /// <summary>
        /// Ammo uses the consumables prefix like the two instance textures, but it is reached
        /// statically without constructing an IconFinder.
        /// </summary>
        public static TexLoader Ammo = new TexLoader("R_IconFinder/consumables-ammo2");
       
    }
}

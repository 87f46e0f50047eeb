/*
 * Defines one lore label: its offset from a point of interest, its text, colours, style, label
 * distance, visibility bits and how the player may dismiss it. Each of these is held in a
 * serialisable variable whose attribute index fixes its slot. A flags variable wrapper adds bit
 * toggling and overlap tests. The label also records the last update frame in which it was
 * nearest, and IsClosest is derived from that.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Widgets;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using SeltaVel.Core.Logger;
using System.Linq;

namespace SeltaVel.Common.Lore
{
    public class VarVisibilityFlags : Var<VisibilityFlags> 
       {

            public VarVisibilityFlags(VisibilityFlags initial ) : base( initial )
            {

            }
 
            public void Toggle( VisibilityFlags toToggle )
            {
                // XOR flips only the given bits: with OutsideOfBuildMode | AllTeams set, toggling
                // AllTeams clears it and leaves OutsideOfBuildMode alone, and toggling again sets
                // it back.
                Us = Us ^ toToggle;
            }

            public bool CheckFlag(VisibilityFlags flags)
            {
                // True when any one of the given bits is set, not only when all of them are.
                return (Us & flags) != VisibilityFlags.None;
            }
       }


    public class Lore : PrototypeSystem
    {
        public         static      ILocFile _locFile;
        public float Alpha { get; set; }
        public int FrameId;

        static Lore()
        {
            // Runs once, before any instance exists, because the Comment initializer reads its
            // default text from this file.
            _locFile = Loc.GetFile("Common_Lore_Lore");
        }

        public bool IsClosest
        {
            get
            {
                // True if IsClosestFrame was stamped in the current update frame or the one
                // before. For example, a label stamped at 41 still reads true at counter 42 but
                // false at 43, so it stays closest only while something keeps restamping it.
                return IsClosestFrame >= (GameTimer.Instance.FrameCounterUpdate - 1);
            }
        }

        public ILore LoreManager { get; set; }
        public bool DisabledForNow { get; set; } = false;

        [LocalSliderScraped(0, "###Common_Lore.Attribute_RightLeft-", "Right(+) Left(-) {0}m", "X Position that the label applies to", -1000, 1000, 1, 0 )]
        public  VarFloatClamp       X             { get; set; } = new VarFloatClamp( 0, -1000, 1000 );
        [LocalSliderScraped(1, "###Common_Lore.Attribute_UpDown-", "Up(+) Down(-) {0}m", "Y Position that the label applies to", -1000, 1000, 1, 0)]
        public  VarFloatClamp       Y             { get; set; } = new VarFloatClamp( 0, -1000, 1000 );
        [LocalSliderScraped(2, "###Common_Lore.Attribute_ForwardBack-", "Forward(+) Back(-) {0}m", "Z Position that the label applies to", -1000, 1000, 1, 0)]
        public  VarFloatClamp       Z             { get; set; } = new VarFloatClamp( 0, -1000, 1000 );
        [LocalVariableScraped( 3, "###Common_Lore.Attribute_Comment", "The comment", "" )]
        public  VarString           Comment       { get; set; } = new VarString(_locFile.Get("Comment", "Comment", true), 1000);
        [Variable( 4, "", "")]
        public  Var<LabelType>      LabelVariation  { get; set; } = new Var<LabelType>(LabelType.None);
        [Variable( 5, "", "")]
        public  VarColorCoding       TextColor     { get; set; } = new VarColorCoding( ColorCoding.Black );
        [Variable( 6, "", "")]
        public  VarColorCoding       LabelColor    { get; set; } = new VarColorCoding( ColorCoding.White );
        [LocalSliderScraped( 7, "###Common_Lore.Attribute_Distance", "Distance {0} m", "Distance of the written label from the point of interest", 0, 100, 1)]
        public  VarFloatClamp       LabelDistance { get; set; } = new VarFloatClamp( 10, 0, 100 );
        [Variable( 8, "", "")]
        public  VarColorCoding       LineColor     { get; set; } = new VarColorCoding( ColorCoding.Green );
        [Variable( 9, "", "" )]
        public  VarVisibilityFlags  VisibilityOptions      { get; set; } = new VarVisibilityFlags(VisibilityFlags.OutsideOfBuildMode | VisibilityFlags.AllTeams);
        [Variable(10, "", "")]
        public Var<DisableMode> DisablingMode { get; set; } = new Var<DisableMode>(DisableMode.Disable);

        public ulong            IsClosestFrame { get; set; } = 0;

        public Lore() : base(0)
        {

        }
    }
}

/*
 * Builds the shared editing controls for lore annotations on a console screen. Three factory
 * methods each build a fresh drop-down menu. Each item in a menu carries an enum value plus
 * localised text. DisplayLoreInSehment wires those menus, along with sliders, toggles and a text
 * box, to one Lore package through getter and setter lambdas. All visible strings come from one
 * localisation file loaded in the static constructor, with an English default passed beside each
 * key. Edits go straight to the package's fields through their Us members, and this class keeps no
 * copy of them.
 */
using System;
using SeltaVel.Core.Help;
using SeltaVel.Core.Types;
using SeltaVel.Localisation;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Texts;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Layouts.DropDowns;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Lore
{
  /// <summary>
  /// Generic over the focus type T handed to SuperScreen, which must be a reference type; the
  /// protected builders lay out lore settings for derived screens.
  /// </summary>
  public class BaseLoreTab<T> : SuperScreen<T> where T : class
  {
    /// <summary>
    /// Static, so in C# each closed BaseLoreTab&lt;T&gt; has its own copy; every copy is loaded
    /// from the same localisation file named in the static constructor.
    /// </summary>
    public static SeltaVel.Localisation.Runtime.FileManagers.Files.ILocFile _locFile;

    /// <summary>
    /// Runs once per constructed type before first use, so _locFile is set before any builder reads
    /// it.
    /// </summary>
    static BaseLoreTab() => BaseLoreTab<T>._locFile = Loc.GetFile("Common_Lore_UI_BaseLoreTab");

    /// <summary>
    /// Adds no state of its own; window and focus pass unchanged to SuperScreen.
    /// </summary>
    public BaseLoreTab(SeltaVel.Ui.Consoles.ConsoleWindow window, T focus)
      : base(window, focus)
    {
    }

    /// <summary>
    /// Returns a new menu on every call, so each drop-down that uses it owns its items. Two
    /// entries: None shows just the text, Corners a box with two corners marked.
    /// </summary>
    protected DropDownMenuAlt<LabelType> CreateLabelTypeDropDown()
    {
      DropDownMenuAlt<LabelType> listMenu = new DropDownMenuAlt<LabelType>(UnityEngine.TextAnchor.MiddleCenter);
      listMenu.SetItems(new DropDownMenuAltItem<LabelType>[2]
      {
        new DropDownMenuAltItem<LabelType>()
        {
          // Each item pairs the enum value that the drop-down compares and assigns with a
          // localised name and tip; the second argument to Get is the English default given with
          // the key.
          ObjectForAction = LabelType.None,
          Name = BaseLoreTab<T>._locFile.Get("DropDown_LabelNone", "Label: none"),
          ToolTip = BaseLoreTab<T>._locFile.Get("DropDown_LabelNone_Tip", "Don't display a label, just the text")
        },
        new DropDownMenuAltItem<LabelType>()
        {
          ObjectForAction = LabelType.Corners,
          Name = BaseLoreTab<T>._locFile.Get("DropDown_LabelCorneredBox", "Label: cornered box"),
          ToolTip = BaseLoreTab<T>._locFile.Get("DropDown_LabelCorneredBox_Tip", "A box with two corners marked")
        }
      });
      return listMenu;
    }

    /// <summary>
    /// Three levels, in order None, Disable, Destroy. Going by their tips, None blocks disabling by
    /// key-press, Disable allows it, and Destroy removes the annotation permanently.
    /// </summary>
    protected DropDownMenuAlt<DisableMode> CreateDisableModeDropDown()
    {
      DropDownMenuAlt<DisableMode> listMenu = new DropDownMenuAlt<DisableMode>(UnityEngine.TextAnchor.MiddleCenter);
      listMenu.SetItems(new DropDownMenuAltItem<DisableMode>[3]
      {
        new DropDownMenuAltItem<DisableMode>()
        {
          ObjectForAction = DisableMode.None,
          Name = BaseLoreTab<T>._locFile.Get("DropDown_DisableNone", "Disabling: off"),
          ToolTip = BaseLoreTab<T>._locFile.Get("DropDown_DisableNone_Tip", "Annotation cannot be disabled using key-press")
        },
        new DropDownMenuAltItem<DisableMode>()
        {
          ObjectForAction = DisableMode.Disable,
          Name = BaseLoreTab<T>._locFile.Get("DropDown_Disable", "Disabling: on"),
          ToolTip = BaseLoreTab<T>._locFile.Get("DropDown_Disable_Tip", "Annotation can be disabled using key-press")
        },
        new DropDownMenuAltItem<DisableMode>()
        {
          ObjectForAction = DisableMode.Destroy,
          Name = BaseLoreTab<T>._locFile.Get("DropDown_Destroy", "Disabling: destroy"),
          ToolTip = BaseLoreTab<T>._locFile.Get("DropDown_Destroy_Tip", "Annotation can be destroyed (permanently) using key-press")
        }
      });
      return listMenu;
    }

    /// <summary>
    /// name fills {0} in every label and in every tip except bright green, whose tip is fetched
    /// with Get and takes no name; for name "Line" the white entry reads "Line White" followed by
    /// the swatch.
    /// </summary>
    protected DropDownMenuAlt<ColorCoding> CreateColorDropDown(string name)
    {
      DropDownMenuAlt<ColorCoding> listMenu = new DropDownMenuAlt<ColorCoding>(UnityEngine.TextAnchor.MiddleCenter);
      // ColorThisString tints this sample in each entry's colour, and it fills {1}, so every label
      // ends in a small swatch of the colour it selects.
      string text = "+++";
      listMenu.SetItems(new DropDownMenuAltItem<ColorCoding>[5]
      {
        new DropDownMenuAltItem<ColorCoding>()
        {
          ObjectForAction = ColorCoding.White,
          Name = BaseLoreTab<T>._locFile.Format("DropDown_White", "{0} White {1}", (object) name, (object) text.ColorThisString(UnityEngine.Color.white)),
          ToolTip = BaseLoreTab<T>._locFile.Format("DropDown_White_Tip", "Color of the {0}", (object) name)
        },
        new DropDownMenuAltItem<ColorCoding>()
        {
          ObjectForAction = ColorCoding.Black,
          Name = BaseLoreTab<T>._locFile.Format("DropDown_Black", "{0} Black {1}", (object) name, (object) text.ColorThisString(UnityEngine.Color.black)),
          ToolTip = BaseLoreTab<T>._locFile.Format("DropDown_Black_Tip", "Color of the {0}", (object) name)
        },
        new DropDownMenuAltItem<ColorCoding>()
        {
          ObjectForAction = ColorCoding.Green,
          Name = BaseLoreTab<T>._locFile.Format("DropDown_BrightGreen", "{0} bright green {1}", (object) name, (object) text.ColorThisString(UnityEngine.Color.green)),
          ToolTip = BaseLoreTab<T>._locFile.Get("DropDown_BrightGreen_Tip", "Green (bright)")
        },
        new DropDownMenuAltItem<ColorCoding>()
        {
          ObjectForAction = ColorCoding.Red,
          Name = BaseLoreTab<T>._locFile.Format("DropDown_BrightRed", "{0} bright red {1}", (object) name, (object) text.ColorThisString(UnityEngine.Color.red)),
          ToolTip = BaseLoreTab<T>._locFile.Format("DropDown_BrightRed_Tip", "Color of the {0}", (object) name)
        },
        new DropDownMenuAltItem<ColorCoding>()
        {
          ObjectForAction = ColorCoding.Cyan,
          Name = BaseLoreTab<T>._locFile.Format("DropDown_Cyan", "{0} cyan {1}", (object) name, (object) text.ColorThisString(UnityEngine.Color.cyan)),
          ToolTip = BaseLoreTab<T>._locFile.Format("DropDown_Cyan_Tip", "Color of the {0}", (object) name)
        }
      });
      return listMenu;
    }

    /// <summary>
    /// Creates two tables on the screen and returns only the second; the first is not handed back.
    /// minSize and maxSize bound the three axis sliders, ii tags them, and every other control
    /// reads and writes the package directly.
    /// </summary>
    protected ScreenSegmentTable DisplayLoreInSehment(
      SeltaVel.Ui.Consoles.ConsoleUiScreen screen,
      Lore package,
      Vector3i minSize,
      Vector3i maxSize,
      int ii)
    {
      // The first table is created with arguments 2 and 6 and holds the axis sliders, the label
      // distance slider and five drop-downs.
      ScreenSegmentTable screenSegmentTable1 = screen.CreateTableSegment(2, 6);
      screenSegmentTable1.SqueezeTable = false;
      // Each axis slider is chosen by a lambda that returns the name "X", "Y" or "Z" rather than
      // reading a value from the package; no formatter is passed.
      SubjectiveFloatClampedWithBarFromMiddle<SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>> clampedWithBarFromMiddle1 = screenSegmentTable1.AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>>(Quick.SliderFromMiddle<Lore>(package, (Func<Lore, string>) (I => "X"), (Func<float, string>) null));
      SubjectiveFloatClampedWithBarFromMiddle<SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>> clampedWithBarFromMiddle2 = screenSegmentTable1.AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>>(Quick.SliderFromMiddle<Lore>(package, (Func<Lore, string>) (I => "Y"), (Func<float, string>) null));
      SubjectiveFloatClampedWithBarFromMiddle<SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>> clampedWithBarFromMiddle3 = screenSegmentTable1.AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>>(Quick.SliderFromMiddle<Lore>(package, (Func<Lore, string>) (I => "Z"), (Func<float, string>) null));
      // Bounds are lambdas over the parameters, evaluated whenever the slider asks for them, with
      // each int component cast to float. For minSize (-5, 0, -5) and maxSize (5, 10, 5), the Y
      // slider is limited to 0..10.
      clampedWithBarFromMiddle1._min = new SeltaVel.Ui.Consoles.Getters.VSA<float, SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>((Func<float>) (() => (float) minSize.x));
      clampedWithBarFromMiddle2._min = new SeltaVel.Ui.Consoles.Getters.VSA<float, SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>((Func<float>) (() => (float) minSize.y));
      clampedWithBarFromMiddle3._min = new SeltaVel.Ui.Consoles.Getters.VSA<float, SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>((Func<float>) (() => (float) minSize.z));
      clampedWithBarFromMiddle1._max = new SeltaVel.Ui.Consoles.Getters.VSA<float, SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>((Func<float>) (() => (float) maxSize.x));
      clampedWithBarFromMiddle2._max = new SeltaVel.Ui.Consoles.Getters.VSA<float, SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>((Func<float>) (() => (float) maxSize.y));
      clampedWithBarFromMiddle3._max = new SeltaVel.Ui.Consoles.Getters.VSA<float, SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>((Func<float>) (() => (float) maxSize.z));
      // All three sliders get the same index text, so ii = 2 gives "2" on each; this sets them
      // apart from sliders built by another call with a different index.
      clampedWithBarFromMiddle1.ExtraUniqueness = ii.ToString();
      clampedWithBarFromMiddle2.ExtraUniqueness = ii.ToString();
      clampedWithBarFromMiddle3.ExtraUniqueness = ii.ToString();
      // Label distance uses a plain slider; no bounds are set on it here.
      screenSegmentTable1.AddInterpretter<SubjectiveFloatClampedWithBar<SeltaVel.Core.Serialisation.Parameters.Prototypes.Var<float>>>(Quick.Slider<Lore>(package, (Func<Lore, string>) (I => "LabelDistance"), (Func<float, string>) null));
      // Each colour drop-down gets its own menu from CreateColorDropDown. The predicate marks the
      // item equal to the field's current value, and the action writes the chosen value into the
      // field's Us.
      screenSegmentTable1.AddInterpretter<SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, ColorCoding>>(new SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, ColorCoding>(package, this.CreateColorDropDown(BaseLoreTab<T>._locFile.Get("DropDown_Label", "Label")), (Func<Lore, ColorCoding, bool>) ((I, b) => (ColorCoding) I.LabelColor == b), (Action<Lore, ColorCoding>) ((I, b) => I.LabelColor.Us = b)));
      screenSegmentTable1.AddInterpretter<SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, ColorCoding>>(new SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, ColorCoding>(package, this.CreateColorDropDown(BaseLoreTab<T>._locFile.Get("DropDown_Text", "Text")), (Func<Lore, ColorCoding, bool>) ((I, b) => (ColorCoding) I.TextColor == b), (Action<Lore, ColorCoding>) ((I, b) => I.TextColor.Us = b)));
      screenSegmentTable1.AddInterpretter<SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, ColorCoding>>(new SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, ColorCoding>(package, this.CreateColorDropDown(BaseLoreTab<T>._locFile.Get("DropDown_Line", "Line")), (Func<Lore, ColorCoding, bool>) ((I, b) => (ColorCoding) I.LineColor == b), (Action<Lore, ColorCoding>) ((I, b) => I.LineColor.Us = b)));
      // Label style and disabling mode follow the same predicate and setter pattern, using the
      // menus from the other two factories.
      screenSegmentTable1.AddInterpretter<SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, LabelType>>(new SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, LabelType>(package, this.CreateLabelTypeDropDown(), (Func<Lore, LabelType, bool>) ((I, b) => (LabelType) I.LabelVariation == b), (Action<Lore, LabelType>) ((I, b) => I.LabelVariation.Us = b)));
      screenSegmentTable1.AddInterpretter<SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, DisableMode>>(new SeltaVel.Ui.Consoles.Interpretters.Simple.DropDown<Lore, DisableMode>(package, this.CreateDisableModeDropDown(), (Func<Lore, DisableMode, bool>) ((I, b) => (DisableMode) I.DisablingMode == b), (Action<Lore, DisableMode>) ((I, b) => I.DisablingMode.Us = b)));
      // The second table is created with arguments 2 and 2 and holds the three visibility toggles
      // and the comment box.
      ScreenSegmentTable screenSegmentTable2 = screen.CreateTableSegment(2, 2);
      screenSegmentTable2.SqueezeTable = false;
      // The setter ignores the bool it receives and XORs one flag, so every click flips that bit;
      // the getter reports the bit through HasFlag. Example: from AllTeams, one click gives
      // AllTeams | OutsideOfBuildMode and a second click returns to AllTeams. Each toggle touches
      // only its own flag.
      screenSegmentTable2.AddInterpretter<SubjectiveToggle<Lore>>(new SubjectiveToggle<Lore>(package, M.m<Lore>(BaseLoreTab<T>._locFile.Get("Toggle_OfBuildMode", "Visible outside of build mode?")), M.m<Lore>((SeltaVel.Ui.Tips.ITip) new ToolTip(BaseLoreTab<T>._locFile.Get("Toggle_OfBuildMode_Tip", "Untoggle this if you want the tip only visible when building on the vehicle"), 200f)), (Action<Lore, bool>) ((I, b) => I.VisibilityOptions.Us ^= VisibilityFlags.OutsideOfBuildMode), (Func<Lore, bool, string>) null, (Func<Lore, bool>) (I => I.VisibilityOptions.Us.HasFlag((System.Enum) VisibilityFlags.OutsideOfBuildMode))));
      screenSegmentTable2.AddInterpretter<SubjectiveToggle<Lore>>(new SubjectiveToggle<Lore>(package, M.m<Lore>(BaseLoreTab<T>._locFile.Get("Toggle_AllTeams", "Visible to all teams?")), M.m<Lore>((SeltaVel.Ui.Tips.ITip) new ToolTip(BaseLoreTab<T>._locFile.Get("Toggle_AllTeams_Tip", "Untoggle this if you want the tip only visible when you are on the same team as the vehicle"), 200f)), (Action<Lore, bool>) ((I, b) => I.VisibilityOptions.Us ^= VisibilityFlags.AllTeams), (Func<Lore, bool, string>) null, (Func<Lore, bool>) (I => I.VisibilityOptions.Us.HasFlag((System.Enum) VisibilityFlags.AllTeams))));
      screenSegmentTable2.AddInterpretter<SubjectiveToggle<Lore>>(new SubjectiveToggle<Lore>(package, M.m<Lore>(BaseLoreTab<T>._locFile.Get("Toggle_Always", "Visible always")), M.m<Lore>((SeltaVel.Ui.Tips.ITip) new ToolTip(BaseLoreTab<T>._locFile.Get("Toggle_Always_Tip", "Toggle to make this display all the time (not just when game is paused)."), 200f)), (Action<Lore, bool>) ((I, b) => I.VisibilityOptions.Us ^= VisibilityFlags.Always), (Func<Lore, bool, string>) null, (Func<Lore, bool>) (I => I.VisibilityOptions.Us.HasFlag((System.Enum) VisibilityFlags.Always))));
      // Reads Comment through a cast to string and writes the typed text back into Comment.Us; the
      // tooltip explains that this is the label's text.
      TextInput<Lore> textInput = screenSegmentTable2.AddInterpretter<TextInput<Lore>>(TextInput<Lore>.Quick(package, M.m<Lore>((Func<Lore, string>) (I => (string) I.Comment)), BaseLoreTab<T>._locFile.Get("Input_Comment", "Comment"), (SeltaVel.Ui.Tips.ITip) new ToolTip(BaseLoreTab<T>._locFile.Get("Input_Comment_Tip", "Adjust what the label says"), 200f), (Action<Lore, string>) ((I, s) => I.Comment.Us = s)));
      // Set after the input is added, switching it to a text area.
      textInput.UseTextArea = true;
      return screenSegmentTable2;
    }
  }
}

/*
 * Builds the chalkboard editor tab from three parts. First comes a three-column table describing
 * each property in the chalkboard's context. Next comes one horizontal row per equatable property:
 * an input, a blank, then a display of the equation's current evaluation. Last comes a second
 * table listing the context's methods. AddToScreen is static, so any ConsoleUiScreen can receive
 * the same layout for a given chalkboard, and Build simply applies it to this tab with its own
 * focus. All tooltip and title text comes from one localisation file.
 */
using System.Linq;
using SeltaVel.Common.ChalkBoards;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters;
using SeltaVel.Ui.Consoles.Interpretters.Simple;
using SeltaVel.Ui.Consoles.Interpretters.Subjective;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Texts;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Layouts.DropDowns.Extensions;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Chalkboards;

public class EditorTab : SuperScreen<ChalkBoard>
{
    /// <summary>
    /// Shared by every instance and by the static AddToScreen; the static constructor loads it
    /// once, before either can run.
    /// </summary>
    public static ILocFile _locFile;

    static EditorTab()
    {
        _locFile = Loc.GetFile("UI_Chalkboards_EditorTab");
    }

    public EditorTab(ConsoleWindow window, ChalkBoard focus)
        : base(window, focus)
    {
        // The tab's title with a tooltip of width 200; "cb" is passed to Content as given.
        Name = new Content(_locFile.Get("Section_Editor", "Editor"), new ToolTip(_locFile.Get("Section_Editor_Tip", "Edit the equations"), 200f), "cb");
    }

    public override void Build()
    {
        AddToScreen(this, _focus);
    }

    public static void AddToScreen(ConsoleUiScreen screen, ChalkBoard _focus)
    {
        var table = screen.CreateTableSegment(3, 30);
        table.SqueezeTable = false;
        // One read-only cell per property the context enumerates, showing that property's
        // DescribeProperty text.
        foreach (var chalkboardPropertyCallInfo in _focus.Context.EnumerateProperties())
            table.AddInterpretter(SubjectiveDisplay<IChalkboardPropertyCallInfo>.Quick(chalkboardPropertyCallInfo,
                M.m<IChalkboardPropertyCallInfo>(I => I.DescribeProperty()),
                _locFile.Get("Display_DescriptionOfProperty_Tip", "Description of a property you have access to")));

        // Attribute metadata for the focus's runtime type; rows below look up their entry by
        // matching the property name to MyName.
        var attribSet = ProtoSync.Gather(_focus.GetType());
        foreach (var varEquation in _focus.EquatableProperties)
        {
            // Null when no attribute property has this name; attrib is only read in the else
            // branch, so a property without a targetter needs a matching attribute or building the
            // row throws.
            var attrib = attribSet.Attributes.FirstOrDefault(t => t.Property.Name == varEquation.MyName);

            var standardHorizontalSegment = screen.CreateStandardHorizontalSegment();
            // With a targetter, the row gets two inputs. A drop-down reads and writes the
            // targetter's integer Us. A text box edits the equation's Us, and its tooltip is
            // rebuilt from the targetter's description.
            if (varEquation.Targetter != null)
            {
                standardHorizontalSegment.AddInterpretter(new DropDown<ITargetter, int>(varEquation.Targetter,
                    VarEquationTargetterDropDowns.GetDropDown(new Targettings(), varEquation.Targetter),
                    (I, i) => I.Us == i, (I, i) => I.Us = i));
                standardHorizontalSegment.AddInterpretter(new TextInput<VarEquation>(varEquation,
                        M.m<VarEquation>(I => I.Us), M.m<VarEquation>(I => ""),
                        M.m<VarEquation>(I => new ToolTip(I.Targetter.GetDescription(), 200f)),
                        (I, s) => I.Us = s))
                    .PrescribedMinWidth = new FractionalSizing(0.2f);
            }
            else
            {
                // Without a targetter, a quick text input labelled with the property name, using
                // the attribute's description as tooltip; both inputs claim at least 0.2 of the
                // row width.
                standardHorizontalSegment.AddInterpretter(
                        TextInput<VarEquation>.Quick(varEquation, M.m<VarEquation>(I => I.Us),
                            varEquation.MyName, new ToolTip(attrib.Attribute.Description, 200f),
                            (I, s) => I.Us = s))
                    .PrescribedMinWidth = new FractionalSizing(0.2f);
            }

            // The blank pads the row so the evaluated-value display from Describe sits after it.
            standardHorizontalSegment.AddInterpretter(new Blank());
            standardHorizontalSegment.AddInterpretter(SubjectiveDisplay<VarEquation>.Quick(varEquation,
                M.m<VarEquation>(I => I.Describe()),
                _locFile.Get("Display_CurrentEvaluatedValue_Tip",
                    "The current evaluated value, and any error messages, will be displayed here")));
        }

        // A 40-unit gap separates the property rows from the method table.
        screen.CreateSpace(40f);
        var table2 = screen.CreateTableSegment(3, 30);
        table2.SqueezeTable = false;
        foreach (var item in _focus.Context.EnumerateMethods())
            table2.AddInterpretter(StringDisplay.Quick(item,
                _locFile.Get("Display_DescriptionOfMethod_Tip", "Description of a method you have access to")));
    }
}

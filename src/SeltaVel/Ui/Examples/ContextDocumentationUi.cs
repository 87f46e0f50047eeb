/*
 * Builds a console window that documents what a Context exposes. It has four headed tables, in
 * this order: property tokens, function tokens, object property tokens and operator tokens. Each
 * token gives one or more description strings, and each string becomes its own StringDisplay row.
 * All text comes from one localisation file that the static constructor loads once, and every
 * lookup passes an English fallback.
 */
using System.Collections.Generic;
using SeltaVel.Common.Circuits;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Interpretters.Simple;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Examples
{
    public class ContextDocumentationUi : ConsoleUi<Context>
    {
        /// <summary>
        /// Shared by all instances. The static constructor sets it before any window is built.
        /// </summary>
        public static ILocFile _locFile;

        static ContextDocumentationUi()
        {
            _locFile = Loc.GetFile("UI_MathEvalDocumentationUI");
        }

        public ContextDocumentationUi(Context focus) : base(focus)
        {
        }

        protected override ConsoleWindow BuildInterface(string suggestedName = "")
        {
            // Margin fraction on each side. The window starts at 0.01 and spans 1 - 2 * 0.01 =
            // 0.98 of the width and height, so it ends at 0.99.
            float cr = 0.01f;

            ConsoleWindow window = NewWindow(0, _locFile.Get("WindowTitle", "Maths evaluator documentation"), new StandardFractional(cr, cr, 1f - 2f * cr, 1f - 2f * cr));
            window.DisplayTextPrompt = false;

            // Each section repeats one pattern: a header with a localised tooltip, a new table,
            // and DisplayAll over one token group taken from _focus.
            window.Screen.CreateHeader(_locFile.Get("Header_Constants/Inputs", "Constants/Inputs"), new ToolTip(_locFile.Get("Header_Constants/Inputs_Tip", "The constants and properties that are available in this maths evaluator"), 200));
            ScreenSegmentTable table = window.Screen.CreateTableSegment(3, 30);
            table.SqueezeTable = false;
            DisplayAll(_focus.GetPropertyTokens(), table);

            window.Screen.CreateHeader(_locFile.Get("Header_Functions", "Functions"), new ToolTip(_locFile.Get("Header_Functions_Tip", "The functions that are available in this maths evaluator"), 200));
            ScreenSegmentTable table1 = window.Screen.CreateTableSegment(3, 30);
            table1.SqueezeTable = false;
            DisplayAll(_focus.GetFunctionTokens(), table1);

            window.Screen.CreateHeader(_locFile.Get("Header_Properties", "Properties"), new ToolTip(_locFile.Get("Header_Properties_Tip", "The properties that are available in this maths evaluator"), 200));
            ScreenSegmentTable table2 = window.Screen.CreateTableSegment(3, 30);
            table2.SqueezeTable = false;
            DisplayAll(_focus.GetObjectPropertyTokens(), table2);

            window.Screen.CreateHeader(_locFile.Get("Header_Operators", "Operators"), new ToolTip(_locFile.Get("Header_Operators_Tip", "The operators that are available in this maths evaluator"), 200));
            ScreenSegmentTable table3 = window.Screen.CreateTableSegment(3, 30);
            table3.SqueezeTable = false;
            DisplayAll(_focus.GetOperatorTokens(), table3);

            return window;
        }

        /// <summary>
        /// Flattens the tokens into their description strings. A token that yields several strings
        /// produces several rows.
        /// </summary>
        private static void DisplayAll(IEnumerable<MethodToken> methodTokens, IScreenSegment table)
        {
            foreach (MethodToken token in methodTokens)
            {
                DisplayAll(token.GetDescriptionString(), table);
            }
        }

        /// <summary>
        /// Every row gets the same generic tooltip. Its minimum height is 150 pixels scaled to the
        /// font size, so rows stay readable when the font changes.
        /// </summary>
        private static void DisplayAll(IEnumerable<string> strings, IScreenSegment table)
        {
            foreach (string text in strings)
            {
                StringDisplay sd = table.AddInterpretter<StringDisplay>(StringDisplay.Quick(text, _locFile.Get("Display_DescriptionOf", "Description of a method you have access to")));
                sd.PrescribedMinHeight = new PixelSizingScaledToFontSize(150, Dimension.Height);
            }
        }

    }
}

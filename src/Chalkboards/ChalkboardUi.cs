/*
 * Builds the chalkboard editor console window: a centred window titled through the UI_ChalkboardUI
 * localisation file, with its text prompt hidden and one editor tab.
 */
using SeltaVel.Common.Chalkboards;
using SeltaVel.Common.ChalkBoards;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;

namespace SeltaVel.Common.ChalkBoards
{
    public class ChalkboardUi : ConsoleUi<ChalkBoard>
    {
        /// <summary>
        /// The localisations.
        /// </summary>
        public static ILocFile _locFile = Loc.GetFile("UI_ChalkboardUI");
        
        public ChalkboardUi(ChalkBoard board) : base(board)
        {
        }
        
        protected override ConsoleWindow BuildInterface(string suggestedName = "")
        {
            // Window id 0; "Chalkboard Editor" is passed as the default text for the WindowTitle
            // key.
            var window = base.NewWindow(0, _locFile.Get("WindowTitle", "Chalkboard Editor"), new CentralRectangle(0.5f, 0.7f));
            window.DisplayTextPrompt = false;
            // The only tab is built from this window and the inherited _focus value.
            window.SetMultipleTabs(new EditorTab(window, _focus));
            return window;
        }
    }
}

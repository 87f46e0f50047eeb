/*
 * Opens the vehicle annotations window for an ILore focus. The window covers the fractional
 * rectangle 0.05, 0.05, 0.6 by 0.9, hides the text prompt and holds a single LoreTab.
 */
namespace SeltaVel.Common.Lore
{
  using Localisation.Runtime.FileManagers.Files;
  using Ui.Consoles;
  using Ui.Displayer.Types;

  public class LoreUiConsole : ConsoleUi<ILore>
  {
    public static ILocFile _locFile = Localisation.Loc.GetFile("Common_Lore_UI_LoreUiConsole");

    public LoreUiConsole(ConsoleWindow window, ILore focus)
      : base(focus)
    {
    }

    protected override ConsoleWindow BuildInterface(string suggestedName = "")
    {
      ConsoleWindow consoleWindow = this.NewWindow(0, "Vehicle annotations", (IRectangle) new StandardFractional(0.05f, 0.05f, 0.6f, 0.9f));
      consoleWindow.DisplayTextPrompt = false;
      // The LoreTab is given the window built here, so its segments go into that window.
      consoleWindow.SetMultipleTabs((SuperScreen[]) new LoreTab[1]
      {
        new LoreTab(consoleWindow, this._focus)
      });
      return consoleWindow;
    }
  }
}

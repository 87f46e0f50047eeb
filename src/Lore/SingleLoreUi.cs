/*
 * Opens the Annotation Creator window for one Lore and passes the minimum and maximum sizes from
 * its constructor to a single SingleLoreTab. The window covers the fractional rectangle 0.05,
 * 0.05, 0.6 by 0.4, which is shorter than the 0.9 height of the annotations list window, and hides
 * the text prompt.
 */
namespace SeltaVel.Common.Lore
{
  using Core.Types;
  using Localisation.Runtime.FileManagers.Files;
  using Ui.Consoles;
  using Ui.Displayer.Types;

  public class SingleLoreUi : ConsoleUi<Lore>
  {
    public static ILocFile _locFile = Localisation.Loc.GetFile("Common_Lore_UI_SingleLoreUi");
    private Vector3i _minSize;
    private Vector3i _maxSize;

    public SingleLoreUi(Lore focus, Vector3i minSize, Vector3i maxSize)
      : base(focus)
    {
      this._minSize = minSize;
      this._maxSize = maxSize;
    }

    protected override ConsoleWindow BuildInterface(string suggestedName = "")
    {
      ConsoleWindow consoleWindow = this.NewWindow(0, SingleLoreUi._locFile.Get("WindowTitle", "Annotation Creator"), (IRectangle) new StandardFractional(0.05f, 0.05f, 0.6f, 0.4f));
      consoleWindow.DisplayTextPrompt = false;
      consoleWindow.SetMultipleTabs((SuperScreen[]) new SingleLoreTab[1]
      {
        new SingleLoreTab(consoleWindow, this._focus, this._minSize, this._maxSize)
      });
      return consoleWindow;
    }
  }
}

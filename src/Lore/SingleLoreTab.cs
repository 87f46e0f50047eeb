/*
 * Builds the editor tab for a single annotation. It shows an information text that also says how
 * to reach the Annotations Tab later, an Editor header, and then the editor segment for the focus
 * Lore. The minimum and maximum sizes come in through the constructor and are passed on to
 * DisplayLoreInSehment, because, unlike in LoreTab, there is no ILore to read them from.
 */
namespace SeltaVel.Common.Lore
{
  using Core;
  using Core.Types;
  using Localisation.Runtime.FileManagers.Files;
  using Ui.Consoles;
  using Ui.Consoles.Interpretters.Simple;
  using Ui.Consoles.Segments;
  using Ui.Tips;

  public class SingleLoreTab : BaseLoreTab<Lore>
  {
    public static ILocFile _locFile = Localisation.Loc.GetFile("Common_Lore_UI_SingleLoreTab");
    private Vector3i _minSize;
    private Vector3i _maxSize;

    public SingleLoreTab(ConsoleWindow window, Lore focus, Vector3i minSize, Vector3i maxSize)
      : base(window, focus)
    {
      this._minSize = minSize;
      this._maxSize = maxSize;
    }

    public override void Build()
    {
      this.CreateHeader(SingleLoreTab._locFile.Get("Header_Information", "Information"), (IToolTip) new ToolTip(SingleLoreTab._locFile.Get("Header_Information_Tip", "Information on the annotation system is given here")));
      ScreenSegmentStandard standardSegment = this.CreateStandardSegment(InsertPosition.ExistingSegment);
      standardSegment.AddInterpretter<StringDisplay>(StringDisplay.Quick(SingleLoreTab._locFile.Get("Display_GameIsPausedPressF11", "Annotations are visible when the game is paused (press F11) and in build mode. They can be used to highlight interesting features of your vehicle or make the vehicle more user friendly to other players who you share the design with. You can change the colors, text and position of each annotation. To edit this annotation in future press V and head to the Annotations Tab.")));
      // count stays at 1 because only one annotation is edited here.
      int count = 1;
      this.CreateHeader(SingleLoreTab._locFile.Get("Header_Editor", "Editor"), (IToolTip) new ToolTip(SingleLoreTab._locFile.Get("Header_Editor_Tip", "New annotation is displayed below this point"))).SpaceAbove = 20f;
      // Unlike LoreTab, no remove button is added to the returned segment.
      this.DisplayLoreInSehment(this, this._focus, this._minSize, this._maxSize, count);
    }
  }
}

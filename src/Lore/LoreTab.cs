/*
 * Builds the annotations tab for an ILore focus. It shows an information text, then a numbered
 * header, an editor segment and a remove button for each annotation package, then a button that
 * adds a new package. Both buttons change the focus's Lore collection and then call
 * TriggerRebuild. The tab is therefore rebuilt from the changed list rather than patched in place,
 * which keeps the numbering in step with the packages.
 */
namespace SeltaVel.Common.Lore
{
  using Core;
  using Localisation.Runtime.FileManagers.Files;
  using Ui.Consoles;
  using Ui.Consoles.Interpretters.Simple;
  using Ui.Consoles.Segments;
  using Ui.Tips;

  public class LoreTab : BaseLoreTab<ILore>
  {
    public static ILocFile _locFile = Localisation.Loc.GetFile("Common_Lore_UI_LoreTab");

    public LoreTab(ConsoleWindow window, ILore focus)
      : base(window, focus)
    {
      this.Name = new Content(LoreTab._locFile.Get("Section_Annotations", "Annotations"), (IToolTip) new ToolTip(LoreTab._locFile.Get("Section_Annotations_Tip", "Create annotations for your vehicle that are displayed when the game is paused, or in build mode")), "annotation");
    }

    public override void Build()
    {
      this.CreateHeader(LoreTab._locFile.Get("Header_Information", "Information"), (IToolTip) new ToolTip(LoreTab._locFile.Get("Header_Information_Tip", "Information on the annotation system is given here")));
      ScreenSegmentStandard standardSegment = this.CreateStandardSegment(InsertPosition.ExistingSegment);
      standardSegment.AddInterpretter<StringDisplay>(StringDisplay.Quick(LoreTab._locFile.Get("Display_GameIsPausedPressF11", "Annotations are visible when the game is paused (press F11) and in build mode. They can be used to highlight interesting features of your vehicle or make the vehicle more user friendly to other players who you share the design with. You can change the colors, text and position of each annotation.")));
      // count starts at 1 and is the number shown in each header. It is incremented before
      // DisplayLoreInSehment is called, so that call receives one more than the header shows, for
      // example 2 for annotation #1.
      int count = 1;
      foreach (Lore package in this._focus.Lore.Packages)
      {
        this.CreateHeader(string.Format("#{0}", (object) count), (IToolTip) new ToolTip(LoreTab._locFile.Format("Header_AnnotationNumber_Tip", "Annotation #{0} is displayed below this point", (object) count))).SpaceAbove = 20f;
        ++count;
        // The minimum and maximum sizes come from the ILore focus and are the same for every
        // package.
        ScreenSegmentTable screenSegmentTable = this.DisplayLoreInSehment((BaseLoreTab<ILore>) this, package, this._focus.MinSize, this._focus.MaxSize, count);
        Button button = screenSegmentTable.AddInterpretter<Button>(Button.Quick(LoreTab._locFile.Get("Button_RemoveAnnotation", "Remove annotation"), (IToolTip) new ToolTip(LoreTab._locFile.Get("Button_RemoveAnnotation_Tip", "Remove the annotation displayed above")), (System.Action) (() =>
        {
          this._focus.Lore.RemovePackage(package);
          this.TriggerRebuild();
        })));
      }
      this.CreateSpace();
      ScreenSegmentStandardHorizontal horizontalSegment = this.CreateStandardHorizontalSegment();
      horizontalSegment.AddInterpretter<Button>(Button.Quick(LoreTab._locFile.Get("Button_AddNewAnnotation", "Add new annotation"), (IToolTip) new ToolTip(LoreTab._locFile.Get("Button_AddNewAnnotation_Tip", "Add another annotation to the vehicle")), (System.Action) (() =>
      {
        // A new default Lore is added to the focus, and the rebuild then gives it its own numbered
        // editor.
        this._focus.Lore.NewPackage<Lore>(new Lore());
        this.TriggerRebuild();
      })));
      this.CreateSpace(20);
    }
  }
}

/*
 * A ColorCoding value that keeps a matching Unity Color in TheColor. InherentChangeCallback maps
 * each of six named codings to its Unity colour, and any other value to white. The constructor
 * calls it once, so TheColor matches the initial value from the start.
 */
namespace SeltaVel.Common.Lore
{
  using Core.Serialisation.Parameters.Prototypes;
  using UnityEngine;

  public class VarColorCoding : Var<ColorCoding>
  {
    public Color TheColor { get; private set; } = Color.white;

    public VarColorCoding(ColorCoding initial)
      : base(initial)
    {
      this.InherentChangeCallback();
    }

    protected override void InherentChangeCallback()
    {
      base.InherentChangeCallback();
      if (this.Us == ColorCoding.Black)
        this.TheColor = Color.black;
      else if (this.Us == ColorCoding.Green)
        this.TheColor = Color.green;
      else if (this.Us == ColorCoding.White)
        this.TheColor = Color.white;
      else if (this.Us == ColorCoding.Red)
        this.TheColor = Color.red;
      else if (this.Us == ColorCoding.Blue)
        this.TheColor = Color.blue;
      else if (this.Us == ColorCoding.Cyan)
        this.TheColor = Color.cyan;
      else
        this.TheColor = Color.white;
    }
  }
}

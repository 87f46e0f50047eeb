namespace SeltaVel.Ui.Consoles.Interpretters.Simple
{
	/// <summary>
	/// An empty cell of the given size; nothing is written.
	/// </summary>
	public class Blank : Interpretter
	{
		public Blank(float size = 0f)
		{
			Size = size;
		}

		public float Size { get; }

		public override void Write(TextFrame frame)
		{
		}
	}
}

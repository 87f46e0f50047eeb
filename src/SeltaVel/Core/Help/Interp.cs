namespace SeltaVel.Core.Help
{
	public static class Interp
	{
		/// <summary>
		/// The straight line through (x1, y1) and (x2, y2) read at x, held at y1 before x1 and at
		/// y2 after x2.
		/// </summary>
		public static float TwoPointsClamped(float x1, float x2, float y1, float y2, float x)
		{
			float t = Clamping.Clamp01((x - x1) / (x2 - x1));
			return y1 + (y2 - y1) * t;
		}
	}
}

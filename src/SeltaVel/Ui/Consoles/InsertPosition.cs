namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// Where a new segment goes relative to the window's text prompt. Segments are written in the
	/// order they are made.
	/// </summary>
	public enum InsertPosition
	{
		OnCursor,
		ExistingSegment,
		AboveInputLine,
		LastList,
		FirstEntry,
		LeaveMargin,
		Header
	}
}

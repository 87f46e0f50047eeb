namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A tab of a window. Build fills it; it is built when first shown and again after
	/// TriggerRebuild.
	/// </summary>
	public abstract class SuperScreen : ConsoleUiScreen
	{
		private Content _name;
		private bool _built;

		protected SuperScreen(ConsoleWindow window) : base(window)
		{
			_name = new Content(GetType().Name, null);
		}

		public virtual Content Name
		{
			get => _name;
			set => _name = value;
		}

		public virtual void Build()
		{
		}

		/// <summary>
		/// Clears and builds the tab again before the next frame.
		/// </summary>
		public void TriggerRebuild()
		{
			_built = false;
		}

		protected override void BeforeWrite()
		{
			if (_built)
				return;
			_built = true;
			Clear();
			Build();
		}
	}
}

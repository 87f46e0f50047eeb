using SeltaVel.Ui.Consoles.Getters;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective
{
	/// <summary>
	/// An element about one subject, the focus, whose text and values are read from it each
	/// frame.
	/// </summary>
	public abstract class SubjectiveInterpretter<T> : Interpretter
	{
		protected readonly T _focus;

		protected SubjectiveInterpretter(T focus)
		{
			_focus = focus;
		}

		/// <summary>
		/// Shows the element dimmed while it returns true.
		/// </summary>
		public IVS<bool, T> FadeOut { get; set; }

		public SubjectiveInterpretter<T> SetFadeOutFunctions(IVS<bool, T> fadeOut)
		{
			FadeOut = fadeOut;
			return this;
		}
	}
}

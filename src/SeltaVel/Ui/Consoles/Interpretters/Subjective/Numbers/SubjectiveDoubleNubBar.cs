/*
 * Shows a lower/upper pair as one text element and sets both values from typed text. Write reads
 * the pair afresh each frame beside the fixed min..max; Set parses both halves before writing
 * either.
 */
using System;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers
{
	/// <summary>
	/// A bar with two nubs setting the lower and upper value of a pair, which keeps them in its
	/// range; it takes a typed "lower:upper".
	/// </summary>
	public class SubjectiveDoubleNubBar : SubjectiveInterpretter<VarVector2PairClamp>
	{
		private readonly float _min;
		private readonly float _max;
		private readonly float _step;
		private readonly IVS<string, VarVector2PairClamp> _label;
		private readonly IVS<ITip, VarVector2PairClamp> _tip;

		public SubjectiveDoubleNubBar(VarVector2PairClamp focus, float min, float max, float step, IVS<string, VarVector2PairClamp> label, IVS<ITip, VarVector2PairClamp> tip) : base(focus)
		{
			_min = min;
			_max = max;
			_step = step;
			_label = label;
			_tip = tip;
		}

		public override void Write(TextFrame frame)
		{
			// The min and max shown are the ones given at construction, not read from the focus.
			frame.Element(this, "range", _label.GetFromSubject(_focus), " = " + TextFrame.Number(_focus.Lower) + ":" + TextFrame.Number(_focus.Upper) + " (" + TextFrame.Number(_min) + " .. " + TextFrame.Number(_max) + ")");
		}

		public override bool Set(string value)
		{
			// "2:5" gives two parts; "2", "2:5:7" or "" give another count and return false with
			// nothing changed.
			string[] parts = value.Split(':');
			if (parts.Length != 2 || !TextFrame.TryNumber(parts[0], out float lower) || !TextFrame.TryNumber(parts[1], out float upper))
				return false;
			// Both halves parsed already, so a bad half never leaves one value changed.
			_focus.Lower = lower;
			_focus.Upper = upper;
			return true;
		}
	}
}

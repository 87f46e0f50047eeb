using System;

namespace SeltaVel.Core.Serialisation.AsDouble
{
	/// <summary>
	/// Reads an array of doubles in which a delimiter is NaN followed by the delimiter's number.
	/// </summary>
	public class ExtraInfoArrayReadPackage
	{
		private readonly double[] _values;
		private int _at;

		public ExtraInfoArrayReadPackage(double[] values)
		{
			_values = values;
		}

		/// <summary>
		/// Moves to just after the delimiter, searching from the start or from the current place.
		/// If there is none, the place moves to the end.
		/// </summary>
		public void FindDelimiterAndSpoolToIt(DelimiterType delimiter, bool fromStart)
		{
			int i = fromStart ? 0 : _at;
			while (i + 1 < _values.Length && !(double.IsNaN(_values[i]) && _values[i + 1] == (int)delimiter))
				i++;
			_at = Math.Min(i + 2, _values.Length);
		}

		/// <summary>
		/// How many values lie between the current place and the next delimiter (of any number) or
		/// the end.
		/// </summary>
		public int ElementsToDelimiterIfThereIsOneOrEndOfArrayIfNot(DelimiterType delimiter, bool fromStart)
		{
			int i = _at;
			while (i < _values.Length && !double.IsNaN(_values[i]))
				i++;
			return i - _at;
		}

		public int GetNextInt()
		{
			return (int)_values[_at++];
		}
	}
}

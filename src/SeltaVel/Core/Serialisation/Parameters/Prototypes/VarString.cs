namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A string Var that cuts what it is given to at most MaxLength characters.
	/// </summary>
	public class VarString : Var<string>
	{
		public int MaxLength { get; }

		public VarString(string initial, int maxLength = 1000) : base(initial)
		{
			MaxLength = maxLength;
		}

		public override string Us
		{
			get { return base.Us; }
			set { base.Us = value != null && value.Length > MaxLength ? value.Substring(0, MaxLength) : value; }
		}
	}
}

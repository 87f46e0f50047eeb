namespace Example.Host
{
	/// <summary>
	/// A part of a host block.
	/// </summary>
	public partial class HostPart
	{
		public HostPart(HostBlock block)
		{
			Block = block;
		}

		public HostBlock Block { get; }
	}
}

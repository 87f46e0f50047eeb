namespace SeltaVel.Core.Serialisation
{
	/// <summary>
	/// Saved bytes together with the id of what they were saved from.
	/// </summary>
	public class SuperSaverBytesWithId
	{
		public uint Id { get; }

		public byte[] Bytes { get; }

		public SuperSaverBytesWithId(uint id, byte[] bytes)
		{
			Id = id;
			Bytes = bytes;
		}
	}
}

/*
 * Converts a component's output and input link lists to fixed-size byte entries and back. An
 * output entry holds the link's own GUID in 16 bytes, and an input entry holds its own GUID and
 * then its partner's GUID in 32 bytes. Reading an entry appends a new link whose index is the
 * current count, so entries must be read back in order. Component must be set first, because each
 * new link is given it.
 */
using System;
using SeltaVel.Core.Serialisation.Bytes;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;

namespace SeltaVel.Common.Circuits
{
	public abstract class LinkList<T> : VarList<T> where T : InOutBase
	{
		public Component Component { get; set; }
	}

	public class LinkListA : LinkList<AOutput>
	{
		protected void _Add(Guid ourId)
		{
			var aOutput = new AOutput(Component, Us.Count);
			Us.Add(aOutput);
			aOutput.OurGuid = ourId;
		}

		public override uint EntriesAndBytesPerEntry(out uint entryBytes)
		{
			entryBytes = 16;
			return (uint) Us.Count;
		}

		public override void EntryToByte(uint keyIndex, ref byte[] byteArray)
		{
			uint writeAt = 0;
			ByteConversion.ConvertInGuid(byteArray, ref writeAt, Us[(int) keyIndex].OurGuid);
		}


		public override void ByteToEntry(byte[] bytes)
		{
			uint writeAt = 0;
			var oG = ByteConversion.ConvertOutGuid(bytes, ref writeAt);
			_Add(oG);
		}
	}

	public class LinkListB : LinkList<BInput>
	{
		protected void _Add(Guid ourId, Guid theirId)
		{
			var bInput = new BInput(Component, Us.Count);
			Us.Add(bInput);
			bInput.TheirGuidTemp = theirId;
			bInput.OurGuid = ourId;
		}

		public override uint EntriesAndBytesPerEntry(out uint entryBytes)
		{
			entryBytes = 32;
			return (uint) Us.Count;
		}

		public override void EntryToByte(uint keyIndex, ref byte[] byteArray)
		{
			uint writeAt = 0;
			// Both GUIDs pass through the same writeAt, so the second one follows the first within
			// the 32 bytes declared above.
			ByteConversion.ConvertInGuid(byteArray, ref writeAt, Us[(int) keyIndex].OurGuid);
			ByteConversion.ConvertInGuid(byteArray, ref writeAt, Us[(int) keyIndex].TheirGuid);
		}


		public override void ByteToEntry(byte[] bytes)
		{
			uint writeAt = 0;
			var oG = ByteConversion.ConvertOutGuid(bytes, ref writeAt);
			var tG = ByteConversion.ConvertOutGuid(bytes, ref writeAt);
			_Add(oG, tG);
		}
	}
}

/*
 * Packs unsigned integers, floats, strings and Guids into byte arrays supplied by the caller, and
 * unpacks them, lowest byte first. Integers and floats take a fixed start offset. Strings and
 * Guids advance a shared ref index, so that calls made one after another lay their values end to
 * end.
 */
using System;

namespace SeltaVel.Core.Serialisation.Bytes
{
	/// <summary>
	/// Writes values into byte arrays and reads them back, little-endian. Strings take one byte
	/// per character.
	/// </summary>
	public static class ByteConversion
	{
		public static void ConvertIn(byte[] bytes, uint start, uint count, uint value)
		{
			// Byte i gets bits 8i to 8i+7. For example, value 0x1234 with count 2 writes 0x34 and
			// then 0x12.
			for (uint i = 0; i < count; i++)
				bytes[start + i] = (byte)(value >> (int)(8 * i));
		}

		public static uint ConvertOut(byte[] bytes, uint start, uint count)
		{
			uint value = 0;
			for (uint i = 0; i < count; i++)
				value |= (uint)bytes[start + i] << (int)(8 * i);
			return value;
		}

		public static void ConvertInFloat(byte[] bytes, uint start, float value)
		{
			ConvertIn(bytes, start, 4, BitConverter.SingleToUInt32Bits(value));
		}

		public static float ConvertOutFloat(byte[] bytes, uint start)
		{
			return BitConverter.UInt32BitsToSingle(ConvertOut(bytes, start, 4));
		}

		public static void ConvertInString(byte[] bytes, ref uint index, string value)
		{
			// Each char keeps only its low eight bits, so ConvertOutString gives back the same
			// string only when every character is below 256.
			foreach (char c in value)
				bytes[index++] = (byte)c;
		}

		public static string ConvertOutString(byte[] bytes, ref uint index, uint length)
		{
			char[] chars = new char[length];
			for (uint i = 0; i < length; i++)
				chars[i] = (char)bytes[index++];
			return new string(chars);
		}

		public static void ConvertInGuid(byte[] bytes, ref uint index, Guid value)
		{
			value.ToByteArray().CopyTo(bytes, index);
			index += 16;
		}

		public static Guid ConvertOutGuid(byte[] bytes, ref uint index)
		{
			Guid value = new Guid(new ReadOnlySpan<byte>(bytes, (int)index, 16));
			index += 16;
			return value;
		}
	}
}

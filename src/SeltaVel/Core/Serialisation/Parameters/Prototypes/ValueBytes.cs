using System;
using System.IO;
using UnityEngine;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// Bytes of one Var value: strings as UTF-8, Vector2 as two floats, bools as one byte, enums as
	/// a long and other numbers as a double.
	/// </summary>
	internal static class ValueBytes
	{
		public static byte[] Write(object value, Type type)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			if (type == typeof(string))
				writer.Write((string)value ?? "");
			else if (type == typeof(Vector2))
			{
				Vector2 v = (Vector2)value;
				writer.Write(v.x);
				writer.Write(v.y);
			}
			else if (type == typeof(bool))
				writer.Write((bool)value);
			else if (type.IsEnum)
				writer.Write(Convert.ToInt64(value));
			else
				writer.Write(Convert.ToDouble(value));
			writer.Flush();
			return stream.ToArray();
		}

		public static object Read(byte[] bytes, Type type)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
			if (type == typeof(string))
				return reader.ReadString();
			if (type == typeof(Vector2))
				return new Vector2(reader.ReadSingle(), reader.ReadSingle());
			if (type == typeof(bool))
				return reader.ReadBoolean();
			if (type.IsEnum)
				return Enum.ToObject(type, reader.ReadInt64());
			return Convert.ChangeType(reader.ReadDouble(), type);
		}
	}
}

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A clipboard for a whole object: the bytes of every PrototypeSystem it holds in a public
	/// property, pasted back by UniqueId.
	/// </summary>
	public static class RootCopyPaster
	{
		private static byte[] _clipboard;

		public static void Copy(object root)
		{
			_clipboard = ProtoSync.SaveRoot(root);
		}

		public static void Paste(object root)
		{
			if (_clipboard != null)
				ProtoSync.LoadRoot(root, _clipboard, null);
		}
	}
}

using UnityEngine;

namespace SeltaVel.Core.ResourceAccess
{
	/// <summary>
	/// Loads a texture from the game's resources the first time it is asked for.
	/// </summary>
	public class TexLoader
	{
		private readonly string _path;

		private Texture2D _texture;

		public TexLoader(string path)
		{
			_path = path;
		}

		public Texture2D Get()
		{
			return _texture ??= Resources.Load<Texture2D>(_path);
		}
	}
}

namespace SeltaVel.Core.Collections.Arrays
{
	/// <summary>
	/// Values kept by a pair of integer coordinates; reading an empty cell gives the default.
	/// </summary>
	public interface IStorageTwoD<T>
	{
		T Read(int x, int y);

		void Write(int x, int y, T value);

		void RemoveAt(int x, int y);

		void Clear();
	}
}

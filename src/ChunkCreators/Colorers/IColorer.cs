/*
 * Supplies a color and reports when it is done.
 */
using UnityEngine;

namespace SeltaVel.Common.ChunkCreators.Colorers
{
	public interface IColorer
	{
		Color GetColor();

		bool Done { get; }
	}
}

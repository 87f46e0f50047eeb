// Stand-in for the game's sound: the jet noise of a vehicle; a noise is always taken and plays nowhere.
using UnityEngine;

namespace SeltaVel.Effects.SpecialSounds
{
	public class JetSound
	{
		public static JetSound me { get; } = new JetSound();

		public Vector3 VelocityOfSource { get; set; }

		public bool NoiseHere(Vector3 position, float volume, float mean)
		{
			return true;
		}
	}
}

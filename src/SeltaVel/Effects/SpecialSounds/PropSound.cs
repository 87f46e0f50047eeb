// Stand-in for the game's sound: the propeller noise of a vehicle; a noise is always taken and plays nowhere.
using UnityEngine;

namespace SeltaVel.Effects.SpecialSounds
{
	public class PropSound
	{
		public static PropSound me { get; } = new PropSound();

		public Vector3 VelocityOfSource { get; set; }

		public bool NoiseHere(Vector3 position, float volume, float mean)
		{
			return true;
		}
	}
}

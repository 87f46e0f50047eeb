/*
 * Looks up each vehicle input's key in a fixed table by the input's enum value, and tests that key
 * against the engine's held-key state. The three-argument IsKey ignores its event type and
 * modifier allowances and answers just as the one-argument form does.
 */
using UnityEngine;

namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The player's keys for the vehicle inputs, in KeyInputsForVehicles order. A key counts while
	/// the engine's Input reports it held.
	/// </summary>
	public class VehicleKeyMap
	{
		/// <summary>
		/// The enum value is the index, so inserting or moving an entry shifts every later input
		/// onto another key. W, S, A, D and others appear twice, so two inputs can read the same
		/// key.
		/// </summary>
		private readonly KeyDef[] _keys =
		{
			new KeyDef(KeyCode.W), new KeyDef(KeyCode.S), new KeyDef(KeyCode.A), new KeyDef(KeyCode.D),
			new KeyDef(KeyCode.R), new KeyDef(KeyCode.F), new KeyDef(KeyCode.Q), new KeyDef(KeyCode.E),
			new KeyDef(KeyCode.Z), new KeyDef(KeyCode.X), new KeyDef(KeyCode.C), new KeyDef(KeyCode.V),
			new KeyDef(KeyCode.Alpha1), new KeyDef(KeyCode.Alpha2), new KeyDef(KeyCode.Alpha3), new KeyDef(KeyCode.Alpha4), new KeyDef(KeyCode.Alpha5),
			new KeyDef(KeyCode.W), new KeyDef(KeyCode.S), new KeyDef(KeyCode.A), new KeyDef(KeyCode.D),
			new KeyDef(KeyCode.Q), new KeyDef(KeyCode.E), new KeyDef(KeyCode.F), new KeyDef(KeyCode.R),
			new KeyDef(KeyCode.Z), new KeyDef(KeyCode.X), new KeyDef(KeyCode.C), new KeyDef(KeyCode.V),
			new KeyDef(KeyCode.Alpha1), new KeyDef(KeyCode.Alpha2), new KeyDef(KeyCode.Alpha3), new KeyDef(KeyCode.Alpha4), new KeyDef(KeyCode.Alpha5),
			new KeyDef(KeyCode.UpArrow), new KeyDef(KeyCode.DownArrow), new KeyDef(KeyCode.LeftArrow), new KeyDef(KeyCode.RightArrow),
			new KeyDef(KeyCode.T), new KeyDef(KeyCode.G), new KeyDef(KeyCode.Y), new KeyDef(KeyCode.H),
			new KeyDef(KeyCode.U), new KeyDef(KeyCode.J), new KeyDef(KeyCode.I), new KeyDef(KeyCode.K),
			new KeyDef(KeyCode.O), new KeyDef(KeyCode.L)
		};

		public KeyDef GetKeyDef(KeyInputsForVehicles input)
		{
			// The table has 48 entries, so a value below 0 or above 47 throws
			// IndexOutOfRangeException.
			return _keys[(int) input];
		}

		public bool IsKey(KeyInputsForVehicles input)
		{
			return Input.GetKey(GetKeyDef(input).Key);
		}

		public bool IsKey(KeyInputsForVehicles input, KeyInputEventType type, ModifierAllows allows)
		{
			return IsKey(input);
		}
	}
}

/*
 * Declares how drives and requests are set and read. Each of the three drives can be set, read or
 * stopped. Requests go per ControlType or per custom tag, and responding modules are registered
 * through AddRemove. The current and last control sets and the player-override state are exposed.
 */
using System.Collections.Generic;
using SeltaVel.Modding;

namespace SeltaVel.Common.Controls.ConstructModules
{
	public interface IControlRestricted : IRestrictedModuleInterface
	{
		void AddRemove(IBlockStateChange change, params RespondingModule[] module);
		List<RespondingModule> RespondingModules { get; }

		void SetDrive(Drive d, float f);

		float GetDrive(Drive d);

		void StopDrive(Drive d);

		float Secondary { get; }

		float Tertiary { get; }

		/// <summary>
		/// MakeRequest and SetRequest share one signature and a default level of 1.
		/// </summary>
		void MakeRequest(ControlType type, float f = 1f);

		void SetRequest(ControlType type, float f = 1f);

		void MakeRequestToCustomTag(string tag, float f = 1f);

		void SetDrivesToZero();

		float MainSpeed { get; }

		void PlayerControllingNow();

		bool IsPlayerOverridingControls();

		global::Constructs.Modules.Main.Controls.ControlSet Current { get; }

		global::Constructs.Modules.Main.Controls.ControlSet Last { get; }
	}
}

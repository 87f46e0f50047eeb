using System.Collections.Generic;
using SeltaVel.Common.StatusChecking;

namespace Example.Host
{
	/// <summary>
	/// A part that checks itself, flagging its own errors and warnings, and holds the highlight
	/// flags it is given and whether they were last changed in build mode.
	/// </summary>
	public partial class HostPart : ICheckState, IFlagState
	{
		public readonly List<string> Errors = new List<string>();

		public readonly List<string> Warnings = new List<string>();

		private ShaderFlagCollection _flag;

		public bool FlagChangedInBuildMode { get; private set; }

		public string FlagDescription { get; set; }

		public void CheckStatus(IStatusUpdate updater)
		{
			foreach (string error in Errors) updater.FlagError(this, error);
			foreach (string warning in Warnings) updater.FlagWarning(this, warning);
			if (Errors.Count + Warnings.Count == 0) updater.FlagOkay(this);
		}

		public ShaderFlagCollection GetFlag() => _flag;

		public void SetFlag(ShaderFlagCollection flag, bool isBuildMode) => Change(flag, isBuildMode);

		public void RemoveFlag(ShaderFlagCollection flag, bool isBuildMode) => Change(_flag & ~flag, isBuildMode);

		public void AddFlag(ShaderFlagCollection flag, bool isBuildMode) => Change(_flag | flag, isBuildMode);

		private void Change(ShaderFlagCollection flag, bool isBuildMode)
		{
			_flag = flag;
			FlagChangedInBuildMode = isBuildMode;
		}
	}
}

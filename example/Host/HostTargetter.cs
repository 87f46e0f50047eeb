using System;
using SeltaVel.Common.ChalkBoards;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// What a chalkboard equation's result can be sent to on the host: a block's height, or the
	/// console.
	/// </summary>
	public class HostTargetter : VarEquationTargetter<HostBlock>
	{
		public HostTargetter() : base(0)
		{
		}

		[LocalTargetScraped(1, "###Host_Targetter.Print", "Print", "Prints the result")]
		public void Print(double d)
		{
			Console.WriteLine($"target Print called with {d}");
		}

		[LocalTargetScraped(2, "###Host_Targetter.Height", "Block height", "Moves the block to the result's height")]
		public void Height(double d)
		{
			Target.LocalPosition = new Vector3(Target.LocalPosition.x, (float) d, Target.LocalPosition.z);
			Console.WriteLine($"target Block height called with {d}: {Target}");
		}
	}
}

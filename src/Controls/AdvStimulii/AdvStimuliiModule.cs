/*
 * Holds up to three positive and three negative stimulus bindings for a block and turns an
 * incoming stimulus into a direction for callbacks supplied by its user. Configure stores the user
 * and both callbacks and must come before Run. Run looks the stimulus up with HasStimulus and
 * forwards Positive or Negative, ignoring unbound stimuli. The UI toggles bindings through
 * SetStimulus, and SetExtraInfo loads all six slots from a packed integer array.
 */
using System;
using System.Collections.Generic;
using SeltaVel.Core.Serialisation.AsDouble;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Widgets;
using SeltaVel.Ui.Consoles;

namespace SeltaVel.Common.Controls.AdvStimulii
{
	public class AdvStimuliiModule : PrototypeSystem
	{
		/// <summary>
		/// Every stimulus value except none, built once in the static constructor;
		/// HasAnyStimulusConfigured iterates over it.
		/// </summary>
		public static readonly enumStimulus[] ALL_STIMULUS;

		public int spreadID = 0;

		public System.Action<StimulusDirection> fnRun
		{
			get;
			private set;
		}

		public System.Action<StimulusDirection, float> fnRunDrive
		{
			get;
			private set;
		}

		public IStimuliiUser User
		{
			get;
			private set;
		}

		/// <summary>
		/// Three positive and three negative slots, each holding one stimulus or none. A stimulus
		/// counts as bound to a side if it sits in any slot of that side.
		/// </summary>
		[Variable(0u, "P1", "")]
		public Var<enumStimulus> ps1 { get; set; } = new Var<enumStimulus>(enumStimulus.none);

		[Variable(1u, "P2", "")]
		public Var<enumStimulus> ps2 { get; set; } = new Var<enumStimulus>(enumStimulus.none);

		[Variable(2u, "P3", "")]
		public Var<enumStimulus> ps3 { get; set; } = new Var<enumStimulus>(enumStimulus.none);

		[Variable(3u, "N1", "")]
		public Var<enumStimulus> ns1 { get; set; } = new Var<enumStimulus>(enumStimulus.none);

		[Variable(4u, "N2", "")]
		public Var<enumStimulus> ns2 { get; set; } = new Var<enumStimulus>(enumStimulus.none);

		[Variable(5u, "N3", "")]
		public Var<enumStimulus> ns3 { get; set; } = new Var<enumStimulus>(enumStimulus.none);

		public int Identifier
		{
			get;
			set;
		} = 0;


		public bool AllowLinkageToDrives
		{
			get;
			set;
		}

		static AdvStimuliiModule()
		{
			AdvStimuliiModule.ALL_STIMULUS = (enumStimulus[])Enum.GetValues(typeof(enumStimulus));
			List<enumStimulus> list = new List<enumStimulus>((enumStimulus[])Enum.GetValues(typeof(enumStimulus)));
			list.Remove(enumStimulus.none);
			AdvStimuliiModule.ALL_STIMULUS = list.ToArray();
		}

		public AdvStimuliiModule(uint id) : base(id)
		{
		}

		public void Configure(IStimuliiUser user, Action<StimulusDirection> runFunction, Action<StimulusDirection, float> runDriveFunction)
		{
			this.User = user;
			this.fnRun = runFunction;
			this.fnRunDrive = runDriveFunction;
			// Drive linkage is switched off on every Configure, so a caller that wants the drive
			// buttons in the tab must set AllowLinkageToDrives afterwards.
			this.AllowLinkageToDrives = false;
		}

		public void Run(enumStimulus stimulus)
		{
			StimulusDirection stimulusDirection = this.HasStimulus(stimulus);
			if (stimulusDirection != StimulusDirection.None)
			{
				// fnRun is called directly, so Configure must have supplied a non-null
				// runFunction; the drive overload tolerates a null fnRunDrive.
				this.fnRun(stimulusDirection);
			}
		}

		public void Run(enumStimulus stimulus, float drive)
		{
			StimulusDirection stimulusDirection = this.HasStimulus(stimulus);
			if (stimulusDirection != StimulusDirection.None)
			{
				this.fnRunDrive?.Invoke(stimulusDirection, drive);
			}
		}

		public bool HasAnyStimulusConfigured(StimulusDirection stimulusDirection)
		{
			// Passing None returns true as soon as any stimulus is unbound.
			for (int i = 0; i < AdvStimuliiModule.ALL_STIMULUS.Length; i++)
			{
				if (stimulusDirection == this.HasStimulus(AdvStimuliiModule.ALL_STIMULUS[i]))
				{
					return true;
				}
			}
			return false;
		}

		public void SetExtraInfo(ExtraInfoArrayReadPackage v)
		{
			v.FindDelimiterAndSpoolToIt(DelimiterType.arrayEntry, false);
			int entryCount = v.ElementsToDelimiterIfThereIsOneOrEndOfArrayIfNot(DelimiterType.arrayEntry, false);
			// Fewer than six entries leaves all slots unchanged. Otherwise the next six integers
			// fill ps1 to ps3, then ns1 to ns3, cast to enumStimulus without range checks.
			if (entryCount >= 6)
			{
				this.ps1.Us = (enumStimulus)v.GetNextInt();
				this.ps2.Us = (enumStimulus)v.GetNextInt();
				this.ps3.Us = (enumStimulus)v.GetNextInt();
				this.ns1.Us = (enumStimulus)v.GetNextInt();
				this.ns2.Us = (enumStimulus)v.GetNextInt();
				this.ns3.Us = (enumStimulus)v.GetNextInt();
			}
		}

		public StimulusDirection HasStimulus(enumStimulus stim)
		{
			// Positive slots are tested first, so a stimulus present on both sides reports
			// Positive.
			if (!(this.ps1.Us == stim || this.ps2.Us == stim || this.ps3.Us == stim))
			{
				if (!(this.ns1.Us == stim || this.ns2.Us == stim || this.ns3.Us == stim))
				{
					return StimulusDirection.None;
				}
				return StimulusDirection.Negative;
			}
			else
			{
				return StimulusDirection.Positive;
			}
		}

		public bool HasPositiveStimulus(enumStimulus stim)
		{
			if (!(this.ps1.Us == stim || this.ps2.Us == stim))
			{
				return this.ps3.Us == stim;
			}
			return true;
		}

		public bool HasNegativeStimulus(enumStimulus stim)
		{
			if (!(this.ns1.Us == stim || this.ns2.Us == stim))
			{
				return this.ns3.Us == stim;
			}
			return true;
		}

		public bool RoomForAnotherPositive()
		{
			// True when at least one of the three positive slots is none; RoomForAnotherNegative
			// does the same for the negative slots.
			if (this.ps1.Us != enumStimulus.none && this.ps2.Us != enumStimulus.none)
			{
				return this.ps3.Us == enumStimulus.none;
			}
			return true;
		}

		public bool RoomForAnotherNegative()
		{
			if (this.ns1.Us != enumStimulus.none && this.ns2.Us != enumStimulus.none)
			{
				return this.ns3.Us == enumStimulus.none;
			}
			return true;
		}

		/// <summary>
		/// Each call moves the stimulus one step along unbound, positive, negative, unbound.
		/// Example: with ps1 = T and no negatives, one call clears ps1 and puts T in ns1, the next
		/// clears ns1, and the next puts T back into the first free positive slot. An unbound
		/// stimulus goes straight to negative when the positive slots are full. If the negative
		/// slots are full as well, SetNegativeStimulus stores nothing and the stimulus ends up
		/// unbound.
		/// </summary>
		public void SetStimulus(enumStimulus stim)
		{
			if (!this.HasPositiveStimulus(stim) && !this.HasNegativeStimulus(stim) && !this.RoomForAnotherPositive())
			{
				this.SetNegativeStimulus(stim);
				return;
			}
			if (this.ps1.Us == stim)
			{
				this.ps1.Us = enumStimulus.none;
				this.SetNegativeStimulus(stim);
				return;
			}
			if (this.ps2.Us == stim)
			{
				this.ps2.Us = enumStimulus.none;
				this.SetNegativeStimulus(stim);
				return;
			}
			if (this.ps3.Us == stim)
			{
				this.ps3.Us = enumStimulus.none;
				this.SetNegativeStimulus(stim);
				return;
			}
			if (this.ns1.Us == stim)
			{
				this.ns1.Us = enumStimulus.none;
				return;
			}
			if (this.ns2.Us == stim)
			{
				this.ns2.Us = enumStimulus.none;
				return;
			}
			if (this.ns3.Us == stim)
			{
				this.ns3.Us = enumStimulus.none;
				return;
			}
			if (this.ps1.Us == enumStimulus.none)
			{
				this.SetPositiveStimulus(stim);
				return;
			}
			if (this.ps2.Us == enumStimulus.none)
			{
				this.SetPositiveStimulus(stim);
				return;
			}
			if (this.ps3.Us == enumStimulus.none)
			{
				this.SetPositiveStimulus(stim);
			}
		}

		/// <summary>
		/// Writes into the first empty slot in the order ns1, ns2, ns3, and does nothing when all
		/// three are taken.
		/// </summary>
		public void SetNegativeStimulus(enumStimulus stim)
		{
			if (this.ns1.Us == enumStimulus.none)
			{
				this.ns1.Us = stim;
				return;
			}
			if (this.ns2.Us == enumStimulus.none)
			{
				this.ns2.Us = stim;
				return;
			}
			if (this.ns3.Us == enumStimulus.none)
			{
				this.ns3.Us = stim;
				return;
			}
		}

		public void SetPositiveStimulus(enumStimulus stim)
		{
			if (this.ps1.Us == enumStimulus.none)
			{
				this.ps1.Us = stim;
				return;
			}
			if (this.ps2.Us == enumStimulus.none)
			{
				this.ps2.Us = stim;
				return;
			}
			if (this.ps3.Us == enumStimulus.none)
			{
				this.ps3.Us = stim;
				return;
			}
		}
	}
}

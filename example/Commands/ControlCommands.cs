/*
 * Commands that build control blocks from responder specs and exercise them: control requests over
 * ticks with optional networking and balancing, presets, spreading settings, stimuli, named
 * inputs, thruster balancing, keyboard intentions, the responder screen and drive sums. Block is
 * the parser every command shares; it builds the responder or stimulus module, applies the
 * settings, adds the block to the construct and registers its responder. Ran is shared by the run
 * callbacks and State, and commands clear or remove its entries before a tick so that only that
 * tick's calls are printed. Scale and Scales read the per-axis scales by reflection, and N formats
 * the numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Constructs.Modules.Main.Controls;
using Example.Host;
using SeltaVel.Common.Controls;
using SeltaVel.Common.Controls.AdvStimulii;
using SeltaVel.Common.Controls.ConstructModules;
using SeltaVel.Common.Controls.Uis;
using SeltaVel.Common.Controls.Presets;
using SeltaVel.Common.Controls.Thrusters;
using SeltaVel.Constructs.Blocks.Sets.Unsorted.ModulesForPropulsionAndControl;
using SeltaVel.Constructs.Modules.Main.JetBalancing;
using SeltaVel.Core;
using SeltaVel.Core.Serialisation;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Types;
using SeltaVel.Core.Widgets;
using SeltaVel.PlayerProfiles;
using SeltaVel.Ui.Displayer;
using UnityEngine;

namespace Example.Commands
{
	/// <summary>
	/// The controls' commands. A responder is given as "kind:x,y,z:facing[:Setting=value,...]":
	/// kind resp, adv, gov, std (a propulsion module) or stim (a stimulus module alone); facing
	/// forward, back, right, left, up or down; settings an axis scale (Yaw=1), its response type
	/// (YawType=Instant+Any), Power, Settings (AddInstantToBaseline), Presets (Propulsion+Wheel), Id,
	/// Tag.name (a named input's scale), Keys (stimuli set in turn, T+G), and for gov and std Rate,
	/// Min, Max, Force, Medium.
	/// </summary>
	public static class ControlCommands
	{
		/// <summary>
		/// The names must match the responders' "&lt;axis&gt;Scale" and "&lt;axis&gt;ResponseType"
		/// properties, which are looked up by reflection.
		/// </summary>
		private static readonly string[] Axes = {"Forward", "Right", "Up", "Yaw", "Pitch", "Roll", "Main", "Secondary", "Tertiary", "A", "B", "C", "D", "E"};

		/// <summary>
		/// What each block's run function was last given.
		/// </summary>
		private static readonly Dictionary<HostBlock, string> Ran = new Dictionary<HostBlock, string>();

		/// <summary>
		/// -0 is turned into 0 so it never prints as "-0"; 1.23456 prints as "1.235".
		/// </summary>
		private static string N(float f) => (f == 0 ? 0 : f).ToString("0.###", CultureInfo.InvariantCulture);

		private static HostBlock Block(HostConstruct construct, string spec)
		{
			// At most four parts, so a settings part is kept whole:
			// "std:0,0,1:forward:Rate=5,Min=-1" gives std, 0,0,1, forward and "Rate=5,Min=-1".
			var p = spec.Split(':', 4);
			// The facing is a static property of Vector3i looked up by name, such as "forward"; an
			// unknown name makes GetProperty return null and the call throws.
			var block = new HostBlock(Args.V(p[1])) {Construct = construct, Facing = (Vector3i) typeof(Vector3i).GetProperty(p[2]).GetValue(null)};
			// A setting name given twice throws in ToDictionary.
			var settings = (p.Length > 3 ? p[3].Split(',') : new string[0]).Select(s => s.Split('=')).ToDictionary(s => s[0], s => s[1]);
			// Get removes each setting it reads, so Min, Max, Rate, Force and Medium are not
			// treated later as axis scales.
			float Get(string name, float fallback) => settings.Remove(name, out var v) ? Args.F(v) : fallback;
			float min = Get("Min", 0), max = Get("Max", 1), rate = Get("Rate", 10), force = Get("Force", 1000);
			var medium = settings.Remove("Medium", out var m) ? Enum.Parse<PropulsionBlockType>(m) : PropulsionBlockType.Air;
			// Any other kind, "stim" among them, leaves the block without a responder.
			switch (p[0])
			{
				case "resp":
					block.Responder = new RespondingModule(1);
					break;
				case "adv":
					block.Responder = new AdvRespondingModule(1);
					break;
				case "gov":
					var gov = new AdvRespondingModuleVariableGoverner(1);
					// The run callback stores the value it is given in Ran, where State prints it
					// after a tick.
					gov.ConfigureAdvanced(block, (dt, v) => Ran[block] = "value " + N(v), 0, min, max, rate);
					block.Responder = gov;
					break;
				case "std":
					var std = new StandardPropulsionModule(1);
					std.ConfigurePropulsion(block, medium, (dt, v) => Ran[block] = "value " + N(v), force, 0, min, max, rate);
					block.Responder = std;
					// A standard propulsion module is also registered with jet balancing, which
					// the thrusters command and --balance rely on.
					construct.Module<IJetBalancingRestricted>().AddPropulsion(std);
					break;
			}

			// resp and adv are configured here with a run callback; gov and std were configured by
			// their own calls above.
			if (p[0] == "resp" || p[0] == "adv")
				block.Responder.Configure(block, dt => Ran[block] = "assessed");
			// A stimulus module is made for "stim", and for any kind given Keys, because Keys sets
			// its stimuli.
			if (p[0] == "stim" || settings.ContainsKey("Keys"))
			{
				block.Stimulii = new AdvStimuliiModule(2);
				block.Stimulii.Configure(block, d => Ran[block] = "stimulus " + d, (d, drive) => Ran[block] = $"stimulus {d} drive {N(drive)}");
			}

			foreach (var (name, value) in settings)
			{
				var r = block.Responder;
				// Presets, Settings and Tag. settings cast the responder to AdvRespondingModule,
				// so they need a responder of that type.
				if (name == "Presets")
					((AdvRespondingModule) r).Presets = Enum.Parse<AvailablePresets>(value.Replace('+', ','));
				else if (name == "Power")
					r.PowerScale.Us = Args.F(value);
				else if (name == "Settings")
					((AdvRespondingModule) r).ResponderSettings.Us = Enum.Parse<ResponderFlags>(value);
				else if (name == "Id")
				{
					// Id sets the identifier on both the advanced responder and the stimulus
					// module, whichever are present.
					if (r is AdvRespondingModule adv)
						adv.Identifier = int.Parse(value);
					if (block.Stimulii != null)
						block.Stimulii.Identifier = int.Parse(value);
				}
				else if (name == "Keys")
					foreach (var key in value.Split('+'))
						block.Stimulii.SetStimulus(Enum.Parse<enumStimulus>(key));
				else if (name.StartsWith("Tag."))
				{
					// "Tag.fire=0.5" makes a named-input listener for tag fire with scale 0.5.
					var listener = ((AdvRespondingModule) r).CustomInputListener.CreateNew();
					listener.TagToListenTo = name.Substring(4);
					listener.Scale = Args.F(value);
				}
				else if (name.EndsWith("Type"))
					((VarResponseType) r.GetType().GetProperty(name.Replace("Type", "ResponseType")).GetValue(r)).Us = Enum.Parse<ResponseType>(value.Replace('+', ','));
				else
					Scale(r, name).Us = Args.F(value);
			}

			construct.AddBlock(block);
			// The responder is registered with the control module only after the block has been
			// added, and a block without one is not registered.
			if (block.Responder != null)
				construct.Module<IControlRestricted>().AddRemove(new BlockStateChange(BlockStateChangeType.FullyLoadedAndInitiated), block.Responder);
			return block;
		}

		/// <summary>
		/// Reads "&lt;axis&gt;Scale" from the IRespondingModule interface, so only names of that
		/// form work.
		/// </summary>
		private static Var<float> Scale(IRespondingModule r, string axis) => (Var<float>) typeof(IRespondingModule).GetProperty(axis + "Scale").GetValue(r);

		/// <summary>
		/// The non-zero scales, with their response types on an advanced responder.
		/// </summary>
		private static string Scales(RespondingModule r)
		{
			// Only non-zero scales are listed; on an advanced responder each is followed by its
			// response type, with ", " turned into "+" to match the setting syntax.
			var parts = Axes.Where(a => Scale(r, a).Us != 0).Select(a => $"{a} {N(Scale(r, a))}" +
				(r is AdvRespondingModule ? " " + r.GetType().GetProperty(a + "ResponseType").GetValue(r).ToString().Replace(", ", "+") : ""));
			// Power is only shown when it is not 1.
			return string.Join(", ", parts.DefaultIfEmpty("no scales")) + (r.PowerScale.Us != 1 ? $", power {N(r.PowerScale)}" : "");
		}

		/// <summary>
		/// A block without a responder is named "stimulus", with its orientation worked out from
		/// its Facing.
		/// </summary>
		private static string Name(HostBlock b) => $"{b.Responder?.GetType().Name ?? "stimulus"} at {(Vector3i) b.LocalPosition} facing {b.Responder?.OrientationWithRespectToConstruct.ToString() ?? OrientationCalcs.DetermineBlockOrientation((Vector3) b.Facing).ToString()}";

		private static void Request(IControlRestricted control, string request)
		{
			// "Roll=0.5" has one part and is a make request; "set:Roll=0.5", "drive:Main=1" and
			// "tag:fire=1" pick the other calls; an unknown prefix does nothing.
			var p = request.Split(':');
			var kv = p.Last().Split('=');
			float v = Args.F(kv[1]);
			switch (p.Length == 1 ? "make" : p[0])
			{
				case "make": control.MakeRequest(Enum.Parse<ControlType>(kv[0]), v); break;
				case "set": control.SetRequest(Enum.Parse<ControlType>(kv[0]), v); break;
				case "drive": control.SetDrive(Enum.Parse<Drive>(kv[0]), v); break;
				case "tag": control.MakeRequestToCustomTag(kv[0], v); break;
			}
		}

		private static string State(HostBlock b)
		{
			var r = b.Responder;
			// The advanced instant drive and the governor's values are added only for responders
			// of those types, and the last run only if one was recorded.
			return $"{Name(b)}: drive {N(r.Request.LastDrive)}" + (r is AdvRespondingModule adv ? $", instant {N(adv.InstantRequest.LastDrive)}" : "") +
				(r is AdvRespondingModuleVariableGoverner gov ? $", governed {N(gov.GovernedValue)}, value now {N(gov.ControlValueNow)}" : "") +
				(Ran.TryGetValue(b, out var ran) ? ", ran: " + ran : "");
		}

		private static string Inputs(ControlSet set)
		{
			var inputs = set.GetInputs();
			// Only non-zero inputs are listed, named by their index as a ControlType.
			return string.Join(", ", Enumerable.Range(0, inputs.Length).Where(i => inputs[i] != 0).Select(i => $"{(ControlType) i} {N(inputs[i])}").DefaultIfEmpty("none"));
		}

		[Command("control", "<responder> ... [--tick \"[make|set:]Control=v drive:Main=v tag:name=v xN\"] ... [--network] [--balance]: each responder's drive, governed value and run per 0.02 s tick, and Describe(); --network sends each tick's packet to a second construct; --balance turns automatic balancing on, and each tick prints the scales it gave the propulsion modules")]
		public static void Control(string[] args)
		{
			var a = new Args(args);
			bool network = a.Flag("--network"), balance = a.Flag("--balance");
			var ticks = new List<string>();
			// Each Option call removes the first --tick and its value, so the loop collects them
			// all in order.
			for (string t; (t = a.Option("--tick")) != null;)
				ticks.Add(t);
			var construct = new HostConstruct().Build();
			var blocks = a.Positional.Select(s => Block(construct, s)).ToList();
			var control = construct.Module<IControl>();
			if (balance)
			{
				((HostControl) control).AutomaticBalancing = true;
				var thrusters = construct.Module<IJetBalancingRestricted>();
				foreach (var set in typeof(IJetBalancingRestricted).GetProperties().Where(p => p.PropertyType == typeof(BalanceSet)))
					((BalanceSet) set.GetValue(thrusters)).TurnedOn = true;
			}

			var remote = network ? new HostConstruct().Build() : null;
			// The same specs build a second construct, so its blocks line up with the first's.
			var remoteBlocks = network ? a.Positional.Select(s => Block(remote, s)).ToList() : null;
			int n = 0;
			foreach (var tick in ticks)
			{
				var words = tick.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				// A word "x3" repeats the tick three times, making the requests again each time;
				// without one it runs once.
				int repeat = words.Where(w => w.StartsWith("x")).Select(w => int.Parse(w.Substring(1))).DefaultIfEmpty(1).First();
				for (int i = 0; i < repeat; i++)
				{
					foreach (var w in words.Where(w => !w.StartsWith("x")))
						Request(control, w);
					// Ran is cleared before the tick so State shows only the runs of this tick.
					Ran.Clear();
					HostGame.Tick(0.02f, construct);
					Console.WriteLine($"tick {++n} ({tick}):");
					foreach (var b in blocks)
						Console.WriteLine("  " + State(b) + (balance && b.Responder is StandardPropulsionModule ? "; balanced scales " + Scales(b.Responder) : ""));
					if (!network)
						continue;
					var packet = control.Serialize();
					var second = remote.Module<IControl>();
					// The network type is Client while the second construct receives and ticks,
					// then set to Server in the finally block even if that throws.
					Net.NetworkType = NetworkType.Client;
					try
					{
						second.Deserialise(packet);
						Console.WriteLine($"  packet [{string.Join(", ", packet.Select(N))}]; second construct received inputs {Inputs(second.Current)}, drives main {N(second.MainSpeed)} secondary {N(second.Secondary)} tertiary {N(second.Tertiary)}");
						Ran.Clear();
						HostGame.Tick(0.02f, remote);
						foreach (var b in remoteBlocks)
							Console.WriteLine("  second " + State(b));
					}
					finally
					{
						Net.NetworkType = NetworkType.Server;
					}
				}
			}

			// Describe is only printed for governor responders, after all ticks.
			foreach (var b in blocks.Where(b => b.Responder is AdvRespondingModuleVariableGoverner))
				Console.WriteLine($"Describe {Name(b)}:\n{((AdvRespondingModuleVariableGoverner) b.Responder).Describe()}");
		}

		[Command("preset", "<push|turn|pitch|roll|tank|main|thruster|thruster-reverse|roll-only|roll-reverse|rudder> <responder> ... [--check] [--add]: the preset applied to each responder after a reset (--add: without one, --check: only checked); the scales and response types, Doable and the done fraction")]
		public static void Preset(string[] args)
		{
			var a = new Args(args);
			bool check = a.Flag("--check"), add = a.Flag("--add");
			string name = a.Positional[0];
			var construct = new HostConstruct().Build();
			foreach (var spec in a.Positional.Skip(1))
			{
				var b = Block(construct, spec);
				var r = b.Responder;
				var adv = r as AdvRespondingModule;
				// --check and --add each negate one of the latch's two constructor arguments.
				var latch = new DoneLatch(!check, !add);
				// result stays null for the calls that return nothing, and is printed only when
				// set.
				bool? result = null;
				switch (name)
				{
					case "push": if (adv != null) adv.AdvSetAsPushingThruster(latch); else result = r.SetAsPushingThruster(latch); break;
					case "turn": if (adv != null) adv.AdvSetAsTurningThruster(latch); else r.SetAsTurningThruster(latch); break;
					case "pitch": if (adv != null) adv.AdvSetAsPitchingThruster(latch); else r.SetAsPitchingThruster(latch); break;
					case "roll": if (adv != null) adv.AdvSetAsRollingThruster(latch); else r.SetAsRollingThruster(latch); break;
					// The tank-track preset is only applied to advanced responders; a plain one is
					// left as it was.
					case "tank": adv?.AdvSetAsTankTrack(latch); break;
					case "main": result = adv != null ? adv.AdvSetAsMainThruster() : r.SetAsMainThruster(); break;
					case "thruster": case "thruster-reverse": result = adv != null ? adv.AdvSetAsThrusterOrThrusterReverse(name != "thruster") : r.SetAsThrusterOrThrusterReverse(name != "thruster"); break;
					case "roll-only": case "roll-reverse": result = adv != null ? adv.AdvSetAsRollOrRollReverse(name != "roll-only") : r.SetAsRollOrRollReverse(name != "roll-only"); break;
					case "rudder": result = adv != null ? adv.AdvSetAsSimpleRudder() : r.SetAsSimpleRudder(); break;
				}

				Console.WriteLine($"{Name(b)}: {Scales(r)}" + (result.HasValue ? $"; returned {result}" : "") +
					(latch.Doable || !result.HasValue ? $"; Doable {latch.Doable}, done {N(latch.DoneFraction)}" : ""));
			}
		}

		private static void PrintSettings(HostBlock b) =>
			Console.WriteLine(Name(b) + ": " + string.Join("; ", new[] {b.Responder != null ? Scales(b.Responder) : null, b.Stimulii != null ? "stimuli " + Slots(b.Stimulii) : null}.Where(t => t != null)));

		private static string Slots(AdvStimuliiModule s) => $"positive {s.ps1.Us} {s.ps2.Us} {s.ps3.Us}, negative {s.ns1.Us} {s.ns2.Us} {s.ns3.Us}";

		[Command("spread", "<responder> ...: copies the first block's responder and stimulus settings to the touching blocks with the same id, and on from them")]
		public static void Spread(string[] args)
		{
			var construct = new HostConstruct().Build();
			var blocks = args.Select(s => Block(construct, s)).ToList();
			// Only the first block spreads its settings; the others are the blocks that may
			// receive them.
			if (blocks[0].Responder is AdvRespondingModule adv)
				adv.Spread();
			if (blocks[0].Stimulii != null)
				blocks[0].Stimulii.Spread();
			blocks.ForEach(PrintSettings);
		}

		[Command("stimulus", "<key> ... [--drive v]: sets each key in turn (SetStimulus) and prints the slots, then the direction each stimulus runs with")]
		public static void Stimulus(string[] args)
		{
			var a = new Args(args);
			string drive = a.Option("--drive");
			var construct = new HostConstruct().Build();
			// A stimulus-only block at the origin, since this command needs no responder.
			var block = Block(construct, "stim:0,0,0:forward");
			var stim = block.Stimulii;
			foreach (var key in a.Positional)
			{
				stim.SetStimulus(Enum.Parse<enumStimulus>(key));
				Console.WriteLine($"SetStimulus {key}: {Slots(stim)}");
			}

			foreach (var s in AdvStimuliiModule.ALL_STIMULUS)
			{
				// The entry is removed before each run, so a line is printed only for stimuli
				// whose run called back.
				Ran.Remove(block);
				if (drive == null)
					stim.Run(s);
				else
					stim.Run(s, Args.F(drive));
				if (Ran.TryGetValue(block, out var ran))
					Console.WriteLine($"Run({s}): {ran}");
			}
		}

		[Command("named-inputs", "<tag=scale[:type]> ... [--run tag=v] ...: a listener made for each (at most 6), the tags run through the control loop, and the listeners saved to bytes and reloaded")]
		public static void NamedInputs(string[] args)
		{
			var a = new Args(args);
			var runs = new List<string>();
			for (string r; (r = a.Option("--run")) != null;)
				runs.Add(r);
			var construct = new HostConstruct().Build();
			var adv = (AdvRespondingModule) Block(construct, "adv:0,0,0:forward").Responder;
			var listeners = adv.CustomInputListener;
			foreach (var spec in a.Positional)
			{
				// Splits on both '=' and ':': "fire=0.5:Instant" gives fire, 0.5 and Instant.
				var p = spec.Split('=', ':');
				var listener = listeners.CreateNew();
				// CreateNew gives null when no more listeners can be made, and that spec is
				// skipped.
				if (listener == null)
				{
					Console.WriteLine($"listener {spec}: none made, {listeners.Listeners.Count} already");
					continue;
				}

				listener.TagToListenTo = p[0];
				listener.Scale = Args.F(p[1]);
				if (p.Length > 2)
					listener.ResponseType = Enum.Parse<ResponseType>(p[2].Replace('+', ','));
				Console.WriteLine($"listener {listeners.Listeners.Count}: \"{listener.TagToListenTo}\" scale {N(listener.Scale)} {listener.ResponseType}");
			}

			foreach (var run in runs)
			{
				// Each run is sent as a custom tag request and followed by one 0.02 s tick.
				Request(construct.Module<IControlRestricted>(), "tag:" + run);
				HostGame.Tick(0.02f, construct);
				Console.WriteLine($"run {run}: drive {N(adv.Request.LastDrive)}, instant {N(adv.InstantRequest.LastDrive)}");
			}

			// The responder is saved and loaded into a new AdvRespondingModule, so the reloaded
			// listeners show what survived the bytes.
			var saved = adv.Save(SaveCriteria.Everything);
			listeners.List.EntriesAndBytesPerEntry(out uint perEntry);
			var copy = new AdvRespondingModule(1);
			copy.Load(saved, SaveCriteria.Everything);
			Console.WriteLine($"saved {saved.Bytes.Length} bytes, {listeners.Listeners.Count} listeners of {perEntry} bytes; reloaded: " +
				string.Join(", ", copy.CustomInputListener.Listeners.Select(l => $"\"{l.TagToListenTo}\" {N(l.Scale)} {l.ResponseType}").DefaultIfEmpty("none")));
		}

		[Command("thrusters", "<std responder> ... [--orient x,y,z ...]: propulsion counts and score, each direction's balanced scales and remaining torque, and the orientation of each direction given")]
		public static void Thrusters(string[] args)
		{
			// The arguments before --orient are responder specs; those after it are directions.
			int split = Array.IndexOf(args, "--orient");
			var construct = new HostConstruct().Build();
			var blocks = args.Take(split < 0 ? args.Length : split).Select(s => Block(construct, s)).ToList();
			var thrusters = construct.Module<IJetBalancingRestricted>();
			// One tick runs before the thruster counts and score are read.
			HostGame.Tick(0.02f, construct);
			Console.WriteLine($"thrusters: water {thrusters.WaterThrusters}, air {thrusters.AirThrusters}, space {thrusters.SpaceThrusters}, air and space {thrusters.AirAndSpaceThrusters}, self-powered {thrusters.SelfPoweredPropulsion}; score {N(thrusters.GetPropulsionScore())}");
			// Each direction is paired with the axis whose scales are printed for it; both
			// directions of an axis share one axis.
			var sets = new (string, BalanceSet, string)[]
			{
				("forwards", thrusters.BalancedForwards, "Forward"), ("backwards", thrusters.BalancedBackwards, "Forward"),
				("right", thrusters.BalancedSideStepRight, "Right"), ("left", thrusters.BalancedSideStepLeft, "Right"),
				("up", thrusters.BalancedUpwards, "Up"), ("down", thrusters.BalancedDownwards, "Up"),
				("nose up", thrusters.BalancedNoseUp, "Pitch"), ("nose down", thrusters.BalancedNoseDown, "Pitch"),
				("yaw right", thrusters.BalancedYawRight, "Yaw"), ("yaw left", thrusters.BalancedYawLeft, "Yaw"),
				("roll right", thrusters.BalancedRollRight, "Roll"), ("roll left", thrusters.BalancedRollLeft, "Roll")
			};
			foreach (var (name, set, axis) in sets)
			{
				// The sets are applied one after another, so each line shows the scales as that
				// set left them.
				set.RecalculateIfNecessaryAndApply();
				Console.WriteLine($"{name}: {axis} scales {string.Join(" ", blocks.Select(b => N(Scale(b.Responder, axis))))}; remaining torque {set.RemainingTorqueString}");
			}

			// With no --orient, split is -1 and Take(0) leaves nothing, so no orientations are
			// printed.
			foreach (var direction in args.Skip(split + 1).Take(split < 0 ? 0 : args.Length))
				Console.WriteLine($"orientation of {direction}: {OrientationCalcs.DetermineBlockOrientation(Args.V(direction))}");
		}

		[Command("keys", "<key> ... [--is input] [--both input+input]: holds the keys, then the vehicle inputs polled from the keyboard and what a key set of them answers")]
		public static void Keys(string[] args)
		{
			var a = new Args(args);
			string isInput = a.Option("--is"), both = a.Option("--both");
			var keys = a.Positional.Select(Enum.Parse<KeyCode>).ToList();
			// The keys are held only for the run and released in the finally block even if it
			// throws.
			keys.ForEach(k => Input.SetKey(k, true));
			try
			{
				var held = PlayerControls.HarvestIntensionsFromKeyboard();
				Console.WriteLine("inputs held: " + string.Join(", ", held.Select(k => k.ToString()).DefaultIfEmpty("none")));
				var set = new KeySet(held);
				if (isInput != null)
					Console.WriteLine($"Is({isInput}): {set.Is(Enum.Parse<KeyInputsForVehicles>(isInput))}");
				if (both != null)
					Console.WriteLine($"Both({both}): {set.Both(Enum.Parse<KeyInputsForVehicles>(both.Split('+')[0]), Enum.Parse<KeyInputsForVehicles>(both.Split('+')[1]))}");
				Console.WriteLine($"SomethingDone: {set.SomethingDone}");
			}
			finally
			{
				keys.ForEach(k => Input.SetKey(k, false));
			}
		}

		[Command("ui responder", "<responder> ... [--press \"text\"] [--press-right \"text\"] [--set \"text\" value] [--tab \"name\"] ...: the responder screen, a tab per responder and per stimulus module, each printed, then the actions")]
		public static void UiResponder(string[] args)
		{
			GuiDisplayer.GetSingleton().CloseAllUis();
			// The first argument starting with "--" begins the screen actions; every argument
			// before it is a block spec.
			int split = Array.FindIndex(args, s => s.StartsWith("--"));
			var construct = new HostConstruct().Build();
			var blocks = args.Take(split < 0 ? args.Length : split).Select(s => Block(construct, s)).ToList();
			var ui = new ResponderUi(construct, new HostVisibilityFlags(), "Responses");
			var tabs = new List<string>();
			foreach (var b in blocks.Where(b => b.Responder != null))
			{
				// Responder tabs come first, numbered from 1, then stimulus tabs numbered from 1.
				tabs.Add($"Responder {ui.RespondingModule.Count + 1}");
				ui.RespondingModule.Add(new NamedItem<IRespondingModule>(tabs.Last(), b.Responder));
			}

			foreach (var b in blocks.Where(b => b.Stimulii != null))
			{
				tabs.Add($"Stimuli {ui.ControlModule.Count + 1}");
				ui.ControlModule.Add(new NamedItem<AdvStimuliiModule>(tabs.Last(), b.Stimulii));
			}

			ui.ActivateGui();
			// Each tab after the first gets a --tab action so every tab is printed, and then the
			// command's own actions follow.
			Screens.Show(tabs.Skip(1).SelectMany(t => new[] {"--tab", t}).Concat(args.Skip(split < 0 ? args.Length : split)).ToArray());
			Console.WriteLine();
			blocks.ForEach(PrintSettings);
		}

		[Command("drive", "<value[:important]> ... [make|set:Control=v] [drive|add:Drive=v] [stop:Drive] [tag:name=v]: a drive request counter's sums, then a control set's inputs, drives and tags")]
		public static void Drive(string[] args)
		{
			var counter = new PropulsionRequestCounter();
			var set = new ControlSet();
			foreach (var arg in args)
			{
				// "0.5" is a standard request and "0.5:important" an important one; anything else
				// is "kind:Name=value", and "stop:Main" has no value, so v is 0.
				var p = arg.Split(':', 2);
				if (p.Length == 1 || p[1] == "important")
				{
					var type = p.Length == 1 ? PropulsionRequestType.Standard : PropulsionRequestType.Important;
					counter.AddRequest(Args.F(p[0]), type);
					Console.WriteLine($"request {p[0]} ({type}): drive so far {N(counter.DriveSoFar)}");
					continue;
				}

				var kv = p[1].Split('=');
				float v = kv.Length > 1 ? Args.F(kv[1]) : 0;
				switch (p[0])
				{
					case "make": set.MakeRequest(Enum.Parse<ControlType>(kv[0]), v); break;
					case "set": set.SetRequest(Enum.Parse<ControlType>(kv[0]), v); break;
					case "drive": set.SetDrive(Enum.Parse<Drive>(kv[0]), v); break;
					case "add": set.AddToDrive(Enum.Parse<Drive>(kv[0]), v); break;
					case "stop": set.StopDrive(Enum.Parse<Drive>(kv[0])); break;
					case "tag": set.AddToCustomTag(kv[0], v); break;
				}
			}

			// SetLastDrive runs once, after every request has been added.
			counter.SetLastDrive();
			Console.WriteLine($"after SetLastDrive: last drive {N(counter.LastDrive)}, drive so far {N(counter.DriveSoFar)}");
			var inputs = set.GetInputs();
			// Each non-zero input is printed as GetInput gives it and as the clamped value from
			// GetInputs.
			Console.WriteLine("inputs: " + string.Join(", ", Enumerable.Range(0, inputs.Length).Where(i => set.GetInput((ControlType) i) != 0)
				.Select(i => $"{(ControlType) i} {set.GetInput((ControlType) i).ToString(CultureInfo.InvariantCulture)} (clamped {inputs[i].ToString(CultureInfo.InvariantCulture)})").DefaultIfEmpty("none")));
			Console.WriteLine($"drives: main {N(set.MainSpeed)}, secondary {N(set.Secondary)}, tertiary {N(set.Tertiary)}");
			Console.WriteLine("custom tags: " + string.Join(", ", set.GetCustomTags().Select(t => $"{t.Key} {N(t.Value)}").DefaultIfEmpty("none")));
		}
	}
}

/*
 * Tests the control system. It covers how propulsion requests and held inputs are summed and
 * clamped, and how responder modules turn inputs, drives and named tags into drive, instant and
 * governed values each tick. It also covers how inputs travel in network packets. Most tests run
 * example commands and match their printed text, with modules given as kind:x,y,z:facing:settings.
 * The rest build an AdvRespondingModule or governor directly and latch each request with
 * SetLastDrive before reading it.
 */
using Example.Host;
using SeltaVel.Common.Controls;
using SeltaVel.Common.Controls.ConstructModules;
using SeltaVel.Common.Controls.Presets;
using SeltaVel.Common.Controls.Uis;
using SeltaVel.Core.Widgets;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class ControlTests
	{
		[Fact]
		public void DriveCommandClampsTheSumsAndKeepsTheControlSet()
		{
			// Two requests of 0.7 add to 1.4, reported as a drive of 1, and two
			// make:StrafeRight=0.6 give 1.2, clamped to 1. set:YawLeft=0 is expected to read
			// 1E-45, the smallest positive float, not 0. drive:Main=1.5 is clamped to 1, and the
			// lift tags, 0.8 + 0.5, to 1.
			string output = Run.Example("drive", "0.7", "0.7", "0.5:important", "-Infinity", "make:StrafeRight=0.6", "make:StrafeRight=0.6", "set:YawLeft=0", "drive:Main=1.5", "tag:lift=0.8", "tag:lift=0.5");
			Assert.Contains("request 0.7 (Standard): drive so far 1\n", output);
			Assert.Contains("[Error] A negative infinity was added to the PropulsionRequestCounter", output);
			Assert.Contains("after SetLastDrive: last drive -0.5, drive so far 0", output);
			Assert.Contains("inputs: StrafeRight 1.2 (clamped 1), YawLeft 1E-45 (clamped 1E-45)", output);
			Assert.Contains("drives: main 1, secondary 0, tertiary 0", output);
			Assert.Contains("custom tags: lift 1", output);
		}

		[Fact]
		public void ControlCommandDrivesEachKindOfResponderInTheTickOfTheRequest()
		{
			// x2 runs the first set of inputs as ticks 1 and 2. The governor, with Max=0.3,
			// reaches 0.2 in tick 1 and stops at 0.3 in tick 2.
			string output = Run.Example("control", "resp:0,0,-2:right:Right=1", "adv:0,0,2:forward:Forward=1,ForwardType=None", "gov:0,1,0:up:Up=1,UpType=None,Max=0.3", "std:0,0,0:forward:Main=1,Max=2",
				"--tick", "StrafeRight=1 HoverUp=1 ThrustForward=1 x2", "--tick", "drive:Main=0.5");
			Assert.Contains("tick 1 (StrafeRight=1 HoverUp=1 ThrustForward=1 x2):\n  RespondingModule at (0, 0, -2) facing Right: drive 1, ran: assessed\n  AdvRespondingModule at (0, 0, 2) facing Forwards: drive 1, instant 0, ran: assessed\n" +
				"  AdvRespondingModuleVariableGoverner at (0, 1, 0) facing Up: drive 1, instant 0, governed 0.2, value now 0.2, ran: value 0.2", output);
			Assert.Contains("facing Up: drive 1, instant 0, governed 0.3, value now 0.3, ran: value 0.3", output);
			Assert.Contains("tick 3 (drive:Main=0.5):\n  RespondingModule at (0, 0, -2) facing Right: drive 0\n", output);
			// In tick 3 the standard module hears main at 0.5, and with Max=2 its value becomes
			// 0.5 * 2 = 1. The responding module gets drive 0 once StrafeRight is no longer held.
			Assert.Contains("StandardPropulsionModule at (0, 0, 0) facing Forwards: drive 0, instant 0.5, governed 0, value now 1, ran: value 1", output);
			Assert.Contains("<<Instantly set to 2 when hearing <b>+main</b> >>and <<-2 when hearing <b>-main</b> >>", output);
			Assert.Contains("The current incremental value is 0.30, and the sum of all instant values is 0.00, which makes the total used value 0.30", output);
		}

		[Fact]
		public void AutomaticBalancingScalesThePropulsionInTheLoop()
		{
			// Both thrusters face forward on either side of the origin; scales 0.5 at x 2 and 1 at
			// x -1 give equal moments, 2 * 0.5 = 1 * 1.
			string output = Run.Example("control", "std:2,0,0:forward", "std:-1,0,0:forward", "--tick", "ThrustForward=1", "--balance");
			Assert.Contains("at (2, 0, 0) facing Forwards: drive 0, instant 0.5, governed 0, value now 0.5, ran: value 0.5; balanced scales Forward 0.5 Instant", output);
			Assert.Contains("at (-1, 0, 0) facing Forwards: drive 0, instant 1, governed 0, value now 1, ran: value 1; balanced scales Forward 1 Instant", output);
		}

		[Fact]
		public void TheNetworkPacketCarriesChangedInputsAndDrivesAndTheyArrive()
		{
			// Three ticks: ThrustForward pressed, then held with main drive 0.2 added, then
			// nothing. Each packet carries only what changed since the one before.
			string output = Run.Example("control", "adv:0,0,2:forward:Forward=1", "--tick", "ThrustForward=1", "--tick", "ThrustForward=1 drive:Main=0.2", "--tick", "", "--network");
			// 1001 carries ThrustForward at 1 and -1000.2 the main drive at 0.2. 1000 carries
			// ThrustForward back at 0, which the receiver shows as no inputs while main stays 0.2.
			Assert.Contains("packet [1001]; second construct received inputs ThrustForward 1, drives main 0 secondary 0 tertiary 0\n  second AdvRespondingModule at (0, 0, 2) facing Forwards: drive 0, instant 1", output);
			Assert.Contains("packet [-1000.2]; second construct received inputs ThrustForward 1, drives main 0.2", output);
			Assert.Contains("packet [1000]; second construct received inputs none, drives main 0.2", output);
		}

		[Fact]
		public void SerialisedSlotsDecodeToTheirValuesAndUnknownSlotsAreSkipped()
		{
			var inputs = new float[26];
			inputs[3] = 0.5f;
			var sent = new float[26];
			var sentDrives = new float[3];
			// The expected values fit 1000, plus 100 per slot, plus the value, negated for drives:
			// input slot 3 at 0.5 gives 1300.5, and drive slot 1 at 0.25 gives -1100.25.
			Assert.Equal(new[] {1300.5f, -1100.25f}, SerialiseInputsForNetwork.Serialize(inputs, ref sent, new[] {0f, 0.25f, 0f}, ref sentDrives));
			// sent and sentDrives now hold what went out, so a second call with the same values
			// sends nothing.
			Assert.Empty(SerialiseInputsForNetwork.Serialize(inputs, ref sent, new[] {0f, 0.25f, 0f}, ref sentDrives));
			var received = new float[26];
			var drives = new float[3];
			// The extra 5000 names no slot that is read, and it is expected to be skipped while
			// the two known values still arrive.
			SerialiseInputsForNetwork.Deserialise(new[] {1300.5f, -1100.25f, 5000f}, ref received, ref drives);
			Assert.Equal(0.5f, received[3]);
			Assert.Equal(0.25f, drives[1]);
		}

		/// <summary>
		/// Runs val along one axis, latches it with SetLastDrive and returns the latched value of
		/// the normal request, or of the instant one when instant is true.
		/// </summary>
		private static float Latched(AdvRespondingModule m, float val, OrientationsAndAxes axis, bool instant = false)
		{
			m.RunInOrientation(val, axis);
			m.SetLastDrive();
			return instant ? m.InstantRequest.LastDrive : m.Request.LastDrive;
		}

		[Fact]
		public void ResponseTypesRouteAndShapeEachAxis()
		{
			var m = new AdvRespondingModule(1);
			// m is reused, so each check builds on the scales and types set before it. With the
			// default response type the backwards value goes to the instant request as 0.5 * -1.
			m.ForwardScale.Us = 0.5f;
			Assert.Equal(-0.5f, Latched(m, 1, OrientationsAndAxes.backwards, true));
			m.ForwardResponseType.Us = ResponseType.None;
			Assert.Equal(0.5f, Latched(m, 1, OrientationsAndAxes.forwards));
			// NonReversable gives 0 backwards at scale 0.5 but keeps the backwards value at scale
			// -0.5, where it comes out as 0.5.
			m.ForwardResponseType.Us = ResponseType.NonReversable;
			Assert.Equal(0f, Latched(m, 1, OrientationsAndAxes.backwards));
			m.ForwardScale.Us = -0.5f;
			Assert.Equal(0.5f, Latched(m, 1, OrientationsAndAxes.backwards));
			// With Any added, forwards and backwards both give -0.5 at scale -0.5.
			m.ForwardResponseType.Us = ResponseType.Any | ResponseType.NonReversable;
			Assert.Equal(-0.5f, Latched(m, 1, OrientationsAndAxes.forwards));
			Assert.Equal(-0.5f, Latched(m, 1, OrientationsAndAxes.backwards));
			// On the custom axis a, NonReversable still passes -1 at scale -1.
			m.AScale.Us = -1;
			m.AResponseType.Us = ResponseType.NonReversable;
			Assert.Equal(-1f, Latched(m, 1, OrientationsAndAxes.a));
		}

		[Fact]
		public void TheGovernorRampsClampsAndTakesInstantValues()
		{
			var g = new AdvRespondingModuleVariableGoverner(1);
			float ran = -1;
			g.ConfigureAdvanced(new DummyControlUser(), (dt, v) => ran = v, 0, 0, 1, 10);
			g.UpScale.Us = 1;
			g.UpResponseType.Us = ResponseType.None;
			g.YawScale.Us = 0.5f;
			var step = new TimeStep(0.02f);
			void Step(OrientationsAndAxes axis)
			{
				g.RunInOrientation(1, axis);
				g.SetLastDrive();
				g.RunIfApplicable(step);
			}

			// Each 0.02 step is expected to add 0.2 to the governed value, so three up steps give
			// 0.6.
			for (int i = 0; i < 3; i++)
				Step(OrientationsAndAxes.up);
			Assert.Equal(0.6f, ran, 4);
			// Yaw at scale 0.5 is instant and replaces the governed 0.6, giving 0.5. With
			// AddInstantToBaseline it is added instead, and 0.6 + 0.5 is expected to come out as
			// 1.
			Step(OrientationsAndAxes.rightyaw);
			Assert.Equal(0.5f, ran, 4);
			g.ResponderSettings.Toggle(ResponderFlags.AddInstantToBaseline);
			Step(OrientationsAndAxes.rightyaw);
			Assert.Equal(1f, ran, 4);
			g.PowerScale.Us = 2;
			// The 0.8 fits the governed value falling one step to 0.4 and PowerScale 2 doubling
			// it. Once GovernedValue is locked, an up step leaves 0.8.
			Step(OrientationsAndAxes.down);
			Assert.Equal(0.8f, ran, 4);
			g.GovernedValue.Locked = true;
			Step(OrientationsAndAxes.up);
			Assert.Equal(0.8f, ran, 4);
		}

		[Fact]
		public void APresetLatchChecksAddsOrResetsFirst()
		{
			// The dummy user faces right.
			var m = new AdvRespondingModule(1);
			m.Configure(new DummyControlUser(), null);
			m.YawScale.Us = 1;
			m.PowerScale.Us = 2;
			// With DoneLatch(false, true) the preset is only checked: it is doable, nothing is
			// done yet, and RightScale stays 0.
			var check = m.AdvSetAsPushingThruster(new DoneLatch(false, true));
			Assert.True(check.Doable);
			Assert.Equal(0f, check.DoneFraction);
			Assert.Equal(0f, m.RightScale.Us);
			// DoneLatch(true, false) applies the pusher preset on top: RightScale becomes 1 and
			// YawScale keeps its 1.
			m.AdvSetAsPushingThruster(new DoneLatch(true, false));
			Assert.Equal((1f, 1f), (m.RightScale.Us, m.YawScale.Us));
			// DoneLatch(true, true) resets first, so YawScale goes to 0 while PowerScale keeps its
			// 2. A later check reports the preset fully done, and pitching is not doable for this
			// module.
			m.AdvSetAsPushingThruster(new DoneLatch(true, true));
			Assert.Equal((1f, 0f, 2f), (m.RightScale.Us, m.YawScale.Us, m.PowerScale.Us));
			Assert.Equal(1f, m.AdvSetAsPushingThruster(new DoneLatch(false, true)).DoneFraction);
			Assert.False(m.AdvSetAsPitchingThruster(new DoneLatch(false, true)).Doable);
		}

		[Fact]
		public void PresetCommandSetsScalesByFacingAndPosition()
		{
			// The turn preset gives no yaw to the module on the line x = 0 facing forward. It
			// gives yaw 1 to the one at x 2 facing right, and yaw -1 to the one at z 2 facing
			// left.
			string output = Run.Example("preset", "turn", "adv:0,0,-3:forward", "adv:2,0,1:right:Power=2", "resp:0,0,2:left");
			Assert.Contains("AdvRespondingModule at (0, 0, -3) facing Forwards: no scales; Doable False, done 0", output);
			Assert.Contains("AdvRespondingModule at (2, 0, 1) facing Right: Yaw 1 Instant, power 2; Doable True, done 1", output);
			Assert.Contains("RespondingModule at (0, 0, 2) facing Left: Yaw -1; Doable True, done 1", output);
			// --check only checks; the module already has Forward 1, and the push preset is
			// reported half done.
			output = Run.Example("preset", "push", "adv:0,0,-3:forward:Forward=1", "--check");
			Assert.Contains("facing Forwards: Forward 1 Instant; Doable True, done 0.5", output);
		}

		[Fact]
		public void SpreadCommandCopiesToTouchingBlocksWithTheSameId()
		{
			// Settings spread from (0, 0, 0) through (1, 0, 0) to (1, 1, 0), each touching the
			// last. (3, 0, 0) touches none of them and (0, 0, 1) has Id=2, so neither changes. The
			// keys T+G+G end as positive T and negative G, as the cycling in the next test gives.
			string output = Run.Example("spread", "adv:0,0,0:forward:Yaw=1,Keys=T+G+G", "adv:1,0,0:forward", "adv:1,1,0:up", "adv:3,0,0:forward", "adv:0,0,1:forward:Id=2", "stim:-1,0,0:forward");
			Assert.Contains("AdvRespondingModule at (1, 1, 0) facing Up: Yaw 1 Instant\n", output);
			Assert.Contains("AdvRespondingModule at (3, 0, 0) facing Forwards: no scales\n", output);
			Assert.Contains("AdvRespondingModule at (0, 0, 1) facing Forwards: no scales\n", output);
			Assert.Contains("stimulus at (-1, 0, 0) facing Forwards: stimuli positive T none none, negative G none none", output);
		}

		[Fact]
		public void StimulusCommandCyclesTheSlotsAndRunsEachStimulusWithItsDirection()
		{
			// Each press of a key cycles it: first into a free positive slot, then to the negative
			// side, then out. T, G, G leave T positive and G negative, and three Ys go positive,
			// negative, none. Once T, H and U fill the three positive slots, J goes to the
			// negative side, and primary goes into and out of the last negative slot.
			string output = Run.Example("stimulus", "T", "G", "G", "Y", "Y", "Y", "H", "U", "J", "primary", "primary");
			Assert.Contains("SetStimulus G: positive T none none, negative G none none\nSetStimulus Y: positive T Y none, negative G none none\nSetStimulus Y: positive T none none, negative G Y none\nSetStimulus Y: positive T none none, negative G none none", output);
			Assert.Contains("SetStimulus J: positive T H U, negative G J none\nSetStimulus primary: positive T H U, negative G J primary\nSetStimulus primary: positive T H U, negative G J none", output);
			Assert.Contains("Run(T): stimulus Positive\nRun(G): stimulus Negative\nRun(H): stimulus Positive\nRun(U): stimulus Positive\nRun(J): stimulus Negative\n", output);
		}

		[Fact]
		public void NamedInputsCommandMakesAtMostSixListenersRunsAndReloadsThem()
		{
			// Tags are cut to 24 characters, as in "a very long tag name tha", and the seventh
			// listener, g=1, is refused once six exist. lift at scale 0.5 Instant turns run 1 into
			// instant 0.5, and dive at -1 None turns 0.5 into drive -0.5.
			string output = Run.Example("named-inputs", "lift=0.5", "dive=-1:None", "a very long tag name that is cut=0.2", "d=1", "e=1", "f=1", "g=1", "--run", "lift=1", "--run", "dive=0.5");
			Assert.Contains("listener 3: \"a very long tag name tha\" scale 0.2 Instant", output);
			Assert.Contains("listener g=1: none made, 6 already", output);
			Assert.Contains("run lift=1: drive 0, instant 0.5\nrun dive=0.5: drive -0.5, instant 0", output);
			Assert.Contains("6 listeners of 29 bytes; reloaded: \"lift\" 0.5 Instant, \"dive\" -1 None, \"a very long tag name tha\" 0.2 Instant, \"d\" 1 Instant", output);
		}

		[Fact]
		public void ThrustersCommandCountsBalancesAndClassifiesOrientations()
		{
			// The forward thrusters at x 2 and -1 get Forward scales 0.5 and 1, as in the
			// balancing test; 1,1,0 lies along no axis and gives an orientation error.
			string output = Run.Example("thrusters", "std:2,0,0:forward", "std:-1,0,0:forward", "std:0,0,3:up:Force=500,Medium=Water", "std:0,0,-3:up:Force=500", "--orient", "0,-1,0", "1,1,0");
			Assert.Contains("thrusters: water 1, air 3, space 0, air and space 3, self-powered 0; score 30", output);
			Assert.Contains("forwards: Forward scales 0.5 1 0 0; remaining torque (0, 0, 0)", output);
			Assert.Contains("nose down: Pitch scales -0.5 -1 -1 -1; remaining torque (0, 0, 0)", output);
			Assert.Contains("orientation of 0,-1,0: Down", output);
			Assert.Contains("[Important] Block orientation error for (1.00, 1.00, 0.00)\norientation of 1,1,0: Error", output);
		}

		[Fact]
		public void KeysCommandPollsTheHeldKeysInItsOrder()
		{
			// Three keys hold five inputs, so one key can hold several. YawLeft is held but
			// YawRight is not, so Both is False.
			string output = Run.Example("keys", "W", "A", "UpArrow", "--is", "MainThrustMore", "--both", "YawLeft+YawRight");
			Assert.Contains("inputs held: YawLeft, MainThrustMore, HydroYawLeft, HydroPropulsionMore, TranslationResetForward\nIs(MainThrustMore): True\nBoth(YawLeft+YawRight): False\nSomethingDone: True", output);
			Assert.Contains("inputs held: none", Run.Example("keys"));
		}

		[Fact]
		public void ResponderScreenHasATabPerModuleWhosePresetsSlidersAndStimulusButtonsChangeIt()
		{
			// The adv module starts with the Propulsion presets and stimulus T, and the resp
			// module is a plain RespondingModule.
			string output = Run.Example("ui", "responder", "adv:2,0,1:right:Presets=Propulsion,Keys=T", "resp:0,0,-2:forward:Forward=1",
				"--tab", "Responder 1", "--press", "Turner", "--set", "Yaw", "-0.5", "--press-right", "Pusher", "--tab", "Stimuli 1", "--press", "G", "--press", "T");
			Assert.Contains("=== Responses ===\nTabs: [Responder 1] | Responder 2 | Stimuli 1\n-- Presets and filters --\n#1 [button] <<Reset>>", output);
			// Between the switch to Responder 2 and the switch to Stimuli 1, the plain module's
			// page must not offer Add instantaneous.
			int plain = output.IndexOf("--tab \"Responder 2\"");
			Assert.DoesNotContain("Add instantaneous", output.Substring(plain, output.IndexOf("--tab \"Stimuli 1\"") - plain));
			// The yaw slider's label follows the sign: 1 reads Yaw right: 1.00, and -0.5 reads Yaw
			// left: 0.50.
			Assert.Contains("#15 [slider] Yaw right: 1.00 = 1 (-1 .. 1)", output);
			Assert.Contains("#15 [slider] Yaw left: 0.50 = -0.5 (-1 .. 1)", output);
			Assert.Contains("#1 [button] T\n#2 [button] Y\n", output);
			// On the Stimuli tab G fills the second positive slot, and T then moves from positive
			// to negative. That leaves positive none G none, so the slots do not close up.
			Assert.EndsWith("AdvRespondingModule at (2, 0, 1) facing Right: Right 1 Instant, Yaw -0.5 Instant; stimuli positive none G none, negative T none none\nRespondingModule at (0, 0, -2) facing Forwards: Forward 1\n", output);
		}

		[Fact]
		public void ATabSwitchesOnTheSectionsItsModuleUsesAndSwitchesNoneOff()
		{
			var flags = new HostVisibilityFlags {ShowCustomAxis = true};
			var m = new AdvRespondingModule(1);
			m.AScale.Us = 0.5f;
			m.YawScale.Us = 1;
			// With only AScale and YawScale set, the tab switches on the misc axis and leaves
			// strafe, extra drives and advanced settings off; ShowCustomAxis, set beforehand,
			// stays on.
			new RespondingModuleTab(null, flags, m, "tab");
			Assert.Equal((true, false, false, true, false), (flags.ShowMiscAxis, flags.ShowStrafeAndHover, flags.ShowExtraDrives, flags.ShowCustomAxis, flags.ShowAdvSettings));
			m.RightScale.Us = 1;
			m.TertiaryScale.Us = 1;
			m.AScale.Us = 0;
			m.YawResponseType.Us = ResponseType.Instant | ResponseType.NonReversable;
			// After RightScale, TertiaryScale and a non-default yaw type are set, a new tab also
			// switches on strafe, extra drives and advanced settings. ShowCustomAxis stays on
			// though AScale is now 0.
			new RespondingModuleTab(null, flags, m, "tab");
			Assert.Equal((true, true, true, true), (flags.ShowMiscAxis, flags.ShowStrafeAndHover, flags.ShowExtraDrives, flags.ShowAdvSettings));
			var plainFlags = new HostVisibilityFlags();
			// A plain RespondingModule with UpScale shows strafe and hover but no advanced
			// settings.
			new RespondingModuleTab(null, plainFlags, new RespondingModule(1) {UpScale = {Us = 1}}, "tab");
			Assert.Equal((true, false), (plainFlags.ShowStrafeAndHover, plainFlags.ShowAdvSettings));
		}

		[Fact]
		public void HudCommandLaysOutAndDrawsTheTipsOfAControlSet()
		{
			// The InFlightBoat set gives 15 tips on a 6 by 3 grid, and with W and A held the tip
			// at (2, 1) shows A held.
			string output = Run.Example("hud", "InFlightBoat", "--show", "drives", "--keys", "W", "A");
			Assert.Contains("15 tips on 6 columns and 3 rows:\n  (5, 0) R\n", output);
			Assert.Contains("  (2, 1) A held\n", output);
			Assert.Contains("  (3, 2) W+S\n", output);
			Assert.Contains("GUI.DrawTexture (x:1813.00, y:973.00, width:32.00, height:32.00) \"ttWaterForwards\" 1x1 ScaleToFit color RGBA(0.000, 1.000, 1.000, 1.000)", output);
		}
	}
}

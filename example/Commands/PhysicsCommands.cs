/*
 * Builds small host constructs and prints what the physics modules compute for them. This covers
 * the drag skin and drag forces, vehicle forces with and without drag, and mass and centre of mass
 * as blocks come and go. It also covers explosion impulses under the regulator's speed cap, smoke
 * obscuration, turret aiming within a firing arc, and motion rates measured by the vibration
 * module. Most commands call HostGame.Tick after building, so module values are read after a tick.
 * Blocks parses the block specs shared by drag and mass, and N formats every printed number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Example.Host;
using SeltaVel.Common.Drag;
using SeltaVel.Common.Explosions;
using SeltaVel.Common.Forces;
using SeltaVel.Common.Masses;
using SeltaVel.Common.Obscuration;
using SeltaVel.Common.Overlaps;
using SeltaVel.Common.Vibrations;
using SeltaVel.Core.Types;
using SeltaVel.PlayerProfiles;
using SeltaVel.Ui.Displayer;
using UnityEngine;

namespace Example.Commands
{
	public static class PhysicsCommands
	{
		[Command("drag", "<x,y,z[:drag factor]>... [--v x,y,z] [--w x,y,z] [--pos x,y,z] [--remove x,y,z]: the skin's six face lists; the drag, its torque and strings at local velocity v (default 10,0,0) and angular velocity w, the sea at height 0; the lists after the block is removed")]
		public static void Drag(string[] args)
		{
			var a = new Args(args);
			// v and w are in the construct's local frame; v is turned into a global direction only
			// for AddDragForceToCalculation below.
			Vector3 v = Args.V(a.Option("--v", "10,0,0")), w = Args.V(a.Option("--w", "0,0,0"));
			var construct = new HostConstruct();
			construct.Transform.position = Args.V(a.Option("--pos", "0,0,0"));
			string remove = a.Option("--remove");
			// An optional ":value" on a block spec becomes that block's drag factor.
			construct.Build(Blocks(a.Positional, (b, f) => b.DragFactor = f));
			// One 0.02 s tick runs before the skin is read, so the face lists are taken after the
			// modules have ticked once.
			HostGame.Tick(0.02f, construct);
			var skin = construct.Module<ISkinCalc>();
			PrintSkin(skin);
			Drags drags = construct.CalculateDrag(v, w);
			Console.WriteLine($"drag: global {drags.GlobalDragForces}, local {drags.LocalDragForces}, local air {drags.LocalAirDragForces}, angular drag coefficient {N(drags.RigidbodyAngularDragCoefficient)}");
			Console.WriteLine($"acting at (local) x {drags.LocalPositionOfXDragApplication}, y {drags.LocalPositionOfYDragApplication}, z {drags.LocalPositionOfZDragApplication}");
			var mass = construct.Module<ITotalMass>();
			// Requested forces are calculated first, and AddDragForceToCalculation builds on them.
			// drags is printed again afterwards because that call can change its GlobalDragForces.
			construct.Forces.CalculateRequestedForces(mass.GCOM, mass.LCOM, construct.SafeRotation);
			var total = construct.Forces.AddDragForceToCalculation(drags, construct.SafeLocalDirectionToGlobalDirection(v), construct.Rigidbody.mass, mass.GCOM, mass.LCOM, construct);
			Console.WriteLine($"drag limited to a third of the stopping force: {drags.GlobalDragForces}, torque {total.Torque}");
			Console.WriteLine("drag string: " + construct.Drag.GetDragString(Vector3i.forward, true));
			Console.WriteLine("angular drag string: " + construct.Drag.GetAngularDragString());
			if (remove == null) return;
			// The block is matched by exact local position, and First throws if no block matches.
			var block = construct.Blocks.First(b => b.LocalPosition == Args.V(remove));
			construct.RemoveBlock(block);
			// The skin is told which cell changed, and another tick runs before the lists are
			// printed again.
			skin.ElementChanged((Vector3i) block.LocalPosition);
			HostGame.Tick(0.02f, construct);
			Console.WriteLine($"after removing the {block}:");
			PrintSkin(skin);
		}

		[Command("forces", "<type:fx,fy,fz[@x,y,z|#x,y,z]>... [--kg mass] [--v x,y,z] [--rot x,y,z] [--factors propulsion=f,buoyancy=f]: each force (at the centre of mass, at a hull point @ or a world point #) scaled for its type by the game settings' factors, the net force and torque, then with the drag of a one-block hull at world velocity v, and what the rigidbody received")]
		public static void Forces(string[] args)
		{
			var a = new Args(args);
			Vector3 v = Args.V(a.Option("--v", "0,0,0"));
			var construct = new HostConstruct();
			construct.Transform.rotation = Quaternion.Euler(Args.V(a.Option("--rot", "0,0,0")));
			// A single block at the origin carries the whole --kg mass, which defaults to 1000.
			construct.Build(new[] {new HostBlock(Vector3.zero) {Kg = Args.F(a.Option("--kg", "1000"))}});
			HostGame.Tick(0.02f, construct);
			var constants = ConfigurableConstantsNow.Instance.FinalConstants;
			var factors = new Dictionary<string, GameConfigAttribute> {["propulsion"] = constants.GetAttribute<PropulsionForceFactorAttribute>(), ["buoyancy"] = constants.GetAttribute<BuoyancyFactorAttribute>()};
			// For example, "propulsion=2" writes 2 into that attribute before any force is
			// created. A name other than propulsion or buoyancy throws from the dictionary lookup.
			foreach (string[] factor in (a.Option("--factors") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(f => f.Split('=')))
				factors[factor[0]].Value = Args.F(factor[1]);
			Console.WriteLine($"factors: propulsion {N(factors["propulsion"].Value)}, buoyancy {N(factors["buoyancy"].Value)}");
			foreach (string text in a.Positional)
			{
				// With T an enumForceType name (matched case-insensitively), "T:0,0,100@0,0,5"
				// gives a given force of (0,0,100) at hull point (0,0,5). No point means the
				// centre of mass, and '#' marks a world point.
				string[] typeAndRest = text.Split(':');
				var type = Enum.Parse<enumForceType>(typeAndRest[0], true);
				string[] parts = typeAndRest[1].Split('@', '#');
				Vector3 given = Args.V(parts[0]);
				// Split has already consumed the separator, so the whole text is searched for '@'
				// to tell the two point kinds apart.
				IVehicleForce force = parts.Length == 1 ? new ComForce().Initialise(given, type)
					: typeAndRest[1].Contains('@') ? new ForceAtMainHullLocalPoint().Initialise(given, Args.V(parts[1]), type)
					: new ForceAtGlobalPoint().Initialise(given, Args.V(parts[1]), type);
				construct.Forces.Add(force);
				// Printing force.Force beside the given vector shows any scaling the force
				// applied.
				Console.WriteLine($"{type} {force.GetType().Name}: given {given}, force {force.Force}");
			}

			var mass = construct.Module<ITotalMass>();
			var requested = construct.Forces.CalculateRequestedForces(mass.GCOM, mass.LCOM, construct.SafeRotation);
			Console.WriteLine($"net force {requested.Force}, torque {requested.Torque}");
			// v is a world velocity here, so it is converted to local for CalculateDrag but passed
			// unchanged to AddDragForceToCalculation.
			Vector3 localV = construct.SafeGlobalDirectionToLocalDirection(v);
			Drags drags = construct.CalculateDrag(localV, Vector3.zero);
			var total = construct.Forces.AddDragForceToCalculation(drags, v, construct.Rigidbody.mass, mass.GCOM, mass.LCOM, construct);
			Console.WriteLine($"with drag {drags.GlobalDragForces}: net force {total.Force}, torque {total.Torque}");
			// Only this call touches the rigidbody, whose totals are printed next.
			construct.Forces.ApplyRequestedForce(construct.Rigidbody, total);
			Console.WriteLine($"rigidbody received force {construct.Rigidbody.TotalForce}, torque {construct.Rigidbody.TotalTorque}");
		}

		[Command("mass", "<x,y,z:kg>... [--add x,y,z:kg] [--lose x,y,z] [--pos x,y,z]: the module's mass, LCOM and GCOM once the blocks are in, after a block is added and after one is lost (default the first); then the construct's mass, and the rigidbody's mass and centre of mass")]
		public static void Mass(string[] args)
		{
			var a = new Args(args);
			var construct = new HostConstruct();
			construct.Transform.position = Args.V(a.Option("--pos", "0,0,0"));
			string add = a.Option("--add"), lose = a.Option("--lose");
			// An optional ":value" on a block spec is that block's mass in kg.
			var blocks = Blocks(a.Positional, (b, kg) => b.Kg = kg);
			construct.Build(blocks);
			// The host type gives access to ModuleMass and Mass, which the prints below need.
			var host = (HostMass) construct.Module<ITotalMass>();
			PrintMass("after Initialise", host.ModuleMass);
			if (add != null)
			{
				// The added block is parsed like the positional ones, so "0,0,2:500" adds 500 kg
				// at z 2.
				var added = Blocks(new[] {add}, (b, kg) => b.Kg = kg)[0];
				construct.AddBlock(added);
				PrintMass($"after BlockAdded ({added}, {added.Kg} kg)", host.ModuleMass);
			}

			// Without --lose, the first positional block is removed, even when --add was given.
			var lost = lose == null ? blocks[0] : construct.Blocks.First(b => b.LocalPosition == Args.V(lose));
			construct.RemoveBlock(lost);
			PrintMass($"after BlockLost ({lost}, {lost.Kg} kg)", host.ModuleMass);
			// CalculateMass runs after both the add and the loss, so the construct totals reflect
			// both.
			host.Mass.CalculateMass();
			Console.WriteLine($"construct: mass {N((float) host.Mass.TotalMass.Kg)} kg, LCOM {host.Mass.LCOM}, GCOM {host.Mass.GCOM}");
			Console.WriteLine($"rigidbody: mass {N(construct.Rigidbody.mass)}, centre of mass {construct.Rigidbody.centerOfMass}");
		}

		[Command("explosion", "<force@x,y,z:radius>... [--kg mass] [--steps n] [--dt s]: the push of each explosion at the body (the centre of mass is at the origin), then the impulses applied in each fixed step, the explosions repeated each step, capped so the speed gained stays under the cap")]
		public static void Explosion(string[] args)
		{
			var a = new Args(args);
			int steps = int.Parse(a.Option("--steps", "3"));
			float dt = Args.F(a.Option("--dt", "0.02"));
			var construct = new HostConstruct().Build(new[] {new HostBlock(Vector3.zero) {Kg = Args.F(a.Option("--kg", "1000"))}});
			var rigidbody = construct.Rigidbody;
			// The regulator is tied to this rigidbody and released by DisposeOf at the end.
			var regulator = new ExplosionRegulatorWithRigidbody(rigidbody);
			Console.WriteLine($"mass {N(rigidbody.mass)}, speed cap {N(ExplosionRegulator.SpeedCap)}");
			for (int step = 1; step <= steps; step++)
			{
				// The same explosions are added every step; only step 1 prints their pushes.
				foreach (string text in a.Positional)
				{
					// For example, "500@0,0,-5:10" splits into force 500, position (0,0,-5) and
					// radius 10.
					string[] parts = text.Split('@', ':');
					var push = regulator.AddExplosiveForce(Args.F(parts[0]), Args.V(parts[1]), Args.F(parts[2]));
					if (step == 1)
						Console.WriteLine(push == null ? $"explosion {text}: no push" : $"explosion {text}: {N(push.ForceMagnitudeAtPosition)} toward {push.Direction}");
				}

				// Cleared before each tick so that Forces holds only that step's impulses.
				rigidbody.ClearForces();
				HostGame.Tick(dt, construct);
				// Sums the impulse magnitudes, not the vectors, and divides by mass: impulses of
				// 300 and 400 on 1000 kg give 0.7.
				float gained = rigidbody.Forces.Sum(f => f.magnitude) / rigidbody.mass;
				Console.WriteLine($"step {step}: impulses {string.Join(", ", rigidbody.Forces)}; speed gained {N(gained)}, speed history {N(regulator.SpeedHistory)}");
			}

			regulator.DisposeOf();
		}

		[Command("smoke", "--sensor x,y,z --box x,y,z:x,y,z <x,y,z:radius:density>... [--seed n]: the visible fraction of the target box from the sensor through the smoke clouds, and the visibility at a random point of the box")]
		public static void Smoke(string[] args)
		{
			var a = new Args(args);
			Vector3 sensor = Args.V(a.Option("--sensor", "0,0,0"));
			// The box is given as min:max; the default is a 10 m cube centred 100 m along z.
			string[] box = a.Option("--box", "-5,-5,95:5,5,105").Split(':');
			var target = new HostBox(Args.V(box[0]), Args.V(box[1]));
			int seed = int.Parse(a.Option("--seed", "1"));
			// Each positional "x,y,z:radius:density" becomes one smoke cloud.
			var smokes = a.Positional.Select(s => s.Split(':')).Select(p => new HostSmoke {Position = Args.V(p[0]), Radius = Args.F(p[1]), Density = Args.F(p[2])}).ToList();
			// The ray runs from the sensor to the box centre, and its length is passed as the
			// range.
			Vector3 toTarget = target.center - sensor;
			Console.WriteLine($"target box {target.m} to {target.M}, {N(toTarget.magnitude)} away");
			Console.WriteLine($"visible fraction: {N(SmokeObscuration.SmokeCheck(sensor, toTarget, toTarget.magnitude, target, smokes))}");
			// Seeded just before the random-point call, so the same --seed picks the same point.
			UnityEngine.Random.InitState(seed);
			Console.WriteLine($"visibility at a random point: {N(SmokeObscuration.GetRandomPointObscuration(sensor, toTarget, toTarget.magnitude, target, smokes))}");
		}

		[Command("turret", "--arc minaz,maxaz,minel,maxel [--flip] [--blocked from,to] [--target az,el]... [--steps n] [--check x,y,z]... [--press/--set ...]: the azimuth and elevation of each 0.5 s step toward each target in turn at 20°/s, held at the blocked azimuths, going round the way that avoids the arc's disallowed azimuth; CheckArc for each direction; the arc's table")]
		public static void Turret(string[] args)
		{
			// Any open UI is closed first, since the arc's UI is opened at the end.
			GuiDisplayer.GetSingleton().CloseAllUis();
			var a = new Args(args);
			var arc = new WeaponFiringArc(1);
			string limits = a.Option("--arc");
			if (limits != null)
			{
				// The four numbers are, in order, min azimuth, max azimuth, min elevation and max
				// elevation.
				var l = limits.Split(',').Select(Args.F).ToArray();
				arc.LimitationsEnabled.Us = true;
				arc.MinPlatformAz.Us = l[0];
				arc.MaxPlatformAz.Us = l[1];
				arc.MinPlatformEl.Us = l[2];
				arc.MaxPlatformEl.Us = l[3];
			}

			arc.FlipAz.Us = a.Flag("--flip");
			// Runs after every input is set and before DisallowedAzimuth is read.
			arc.RationaliseParameters();
			// Without --blocked, both bounds are NaN.
			var blocked = a.Option("--blocked", "NaN,NaN").Split(',').Select(Args.F).ToArray();
			int steps = int.Parse(a.Option("--steps", "10"));
			// Options collects every occurrence of a repeated option in order, so several --target
			// or --check values are all used.
			List<string> targets = Options(a, "--target"), checks = Options(a, "--check");
			Console.WriteLine($"disallowed azimuth {N(arc.DisallowedAzimuth)}, azimuth not disallowed {arc.AzimuthNotDisallowed}");
			var construct = new HostConstruct();
			// The same turret object is used for all targets, so each target starts from the
			// angles the previous one reached.
			IOverlapCheckManager<HostConstruct> turret = new HostOverlap(AxesCount.TwoAxis, blocked[0], blocked[1]);
			foreach (var target in targets.Select(t => t.Split(',').Select(Args.F).ToArray()))
			{
				Console.WriteLine($"toward azimuth {N(target[0])}, elevation {N(target[1])}:");
				for (int step = 1; step <= steps; step++)
				{
					// Each call advances 0.5 s, so 10 steps at 20°/s can turn up to 100 degrees.
					turret.RunDesiredAzEl(target[0], target[1], construct, construct, arc, 0.5f);
					Console.WriteLine($"step {step}: azimuth {N(turret.CurrentAzimuth)}, elevation {N(turret.CurrentElevation)}");
				}
			}

			foreach (string check in checks)
				Console.WriteLine($"CheckArc {check}: {arc.CheckArc(Args.V(check), Quaternion.identity)}, last good direction {arc.LastGoodLocalDirection}");
			new HostArcUi(arc).ActivateGui();
			// The remaining positional arguments go to Screens.Show.
			Screens.Show(a.Positional.ToArray());
		}

		[Command("motion", "<rx,ry,rz@vx,vy,vz>... [--point x,y,z] [--dir x,y,z] [--dt s]: for each frame (rotation in degrees, world velocity) the linear rate and acceleration at the local point, and the turning rate and acceleration of the line of sight along dir")]
		public static void Motion(string[] args)
		{
			var a = new Args(args);
			Vector3 point = Args.V(a.Option("--point", "0,0,10")), direction = Args.V(a.Option("--dir", "0,0,1"));
			float dt = Args.F(a.Option("--dt", "0.1"));
			var construct = new HostConstruct().Build();
			var vibration = construct.Module<IVibration>();
			foreach (string frame in a.Positional)
			{
				string[] parts = frame.Split('@');
				construct.Transform.rotation = Quaternion.Euler(Args.V(parts[0]));
				construct.Rigidbody.velocity = Args.V(parts[1]);
				HostGame.Tick(dt, construct);
				// Called once per frame, after the tick and before any rate is read.
				vibration.MeasureData();
				Console.WriteLine($"frame {frame}: rate at {point} {vibration.GetLinearRate(point)}, acceleration {vibration.GetLinearAcceleration(point)}; line of sight {direction} turns at {vibration.GetAngularRateOfLineOfSight(direction)}, accelerating {vibration.GetAngularAccelerationOfLineOfSight(direction)}");
			}
		}

		/// <summary>
		/// Blocks given as "x,y,z" or "x,y,z:value", the value handed to set.
		/// </summary>
		private static List<HostBlock> Blocks(IEnumerable<string> texts, Action<HostBlock, float> set)
		{
			var blocks = new List<HostBlock>();
			foreach (string[] parts in texts.Select(t => t.Split(':')))
			{
				var block = new HostBlock(Args.V(parts[0]));
				// Without a value the setter is not called, and the block keeps its default.
				if (parts.Length > 1) set(block, Args.F(parts[1]));
				blocks.Add(block);
			}

			return blocks;
		}

		private static List<string> Options(Args a, string name)
		{
			var values = new List<string>();
			// Relies on each a.Option call returning the next occurrence of the name and ending
			// with null.
			for (string value; (value = a.Option(name)) != null;)
				values.Add(value);
			return values;
		}

		private static void PrintSkin(ISkinCalc skin)
		{
			// Each of the six face lists prints its cell count, then each cell's local position,
			// drag factor, a "stopped" marker and its yaw, pitch and roll distances.
			foreach (var (name, list) in new[] {("back (-z)", skin.back_l), ("front (+z)", skin.front_l), ("left (-x)", skin.left_l), ("right (+x)", skin.right_l), ("down (-y)", skin.down_l), ("up (+y)", skin.up_l)})
				Console.WriteLine($"{name}: {list.Count} cells: " + string.Join("; ", list.Select(c => $"{c.LP} factor {N(c.DragFactor)}{(c.DragStopped ? " stopped" : "")} yaw {N(c.YawDist)} pitch {N(c.PitchDist)} roll {N(c.RollDist)}")));
		}

		private static void PrintMass(string when, ModuleMass mass)
		{
			// The unrounded LCOM is printed beside the rounded one so any rounding is visible.
			Console.WriteLine($"{when}: mass {N((float) mass.MassLcom.RawTotalMass.Kg)} kg, LCOM {mass.MassLcom.LCOMUnrounded} (rounded {mass.LCOM}), GCOM {mass.GCOM}");
		}

		/// <summary>
		/// Prints at most three decimals with no trailing zeros: 1.23456 becomes 1.235 and 2 stays
		/// 2.
		/// </summary>
		private static string N(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);
	}
}

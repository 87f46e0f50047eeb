/*
 * Checks vehicle physics through example commands and direct calls: skin drag and its limits,
 * summed forces with factors, mass and centre of mass, explosion impulses, smoke visibility,
 * turret slewing and firing arcs, and motion rates. A fixed 0.5 s timer stands in where a call
 * needs elapsed time.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Common.Drag;
using SeltaVel.Common.Forces;
using SeltaVel.Common.Masses;
using SeltaVel.Common.Obscuration;
using SeltaVel.Common.Overlaps;
using SeltaVel.Core.Timing;
using SeltaVel.PlayerProfiles;
using UnityEngine;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class PhysicsTests
	{
		/// <summary>
		/// Gives every call a 0.5 s step, so repeated calls advance by the same amount.
		/// </summary>
		private class Timer : ITimer
		{
			public float DeltaTime => 0.5f;
		}

		[Fact]
		public void DragCommandGivesTheSkinAndItsDrag()
		{
			string output = Run.Example("drag", "0,0,0", "1,0,0", "0,0,1", "0,1,0:2", "--v", "10,0,5", "--w", "0,3,0", "--remove", "1,0,0");
			Assert.Contains("back (-z): 3 cells: (0, 0, 0) factor 1 stopped yaw 0 pitch 0 roll 0; (0, 1, 0) factor 2 stopped yaw 0 pitch 2 roll 2; (1, 0, 0) factor 1 stopped yaw 1 pitch 0 roll 1\n", output);
			Assert.Contains("front (+z): 3 cells: (0, 0, 1) factor 1", output);
			Assert.Contains("angular drag coefficient 0.594", output);
			Assert.Contains("drag limited to a third of the stopping force: (-660.02, 0.00, -330.01), torque (-0.77, 130.40, 0.15)", output);
			Assert.Contains("drag string: (Cross Section>) Water 512.5, Air 1.84\t(Length Friction>) Water 23.06, Air 0.05)", output);
			string after = output.Substring(output.IndexOf("after removing", StringComparison.Ordinal));
			Assert.Contains("back (-z): 2 cells: (0, 0, 0) factor 1 stopped yaw 0 pitch 0 roll 0; (0, 1, 0)", after);
			Assert.Contains("right (+x): 3 cells: (0, 0, 0) factor 1 stopped yaw 0.5 pitch 0.707 roll 0.5;", after);
		}

		[Fact]
		public void DragIsLimitedOnlyAlongTheLimit()
		{
			// Traced per axis: x -100 becomes -50, y 5 stays as it is within 10, and z 7 becomes 0
			// as the limit there is 0.
			Assert.Equal(new Vector3(-50, 5, 0), VehicleDragModule.LimitDrag(new Vector3(-100, 5, 7), new Vector3(-50, -10, 0)));
			// The limit applies only when it points the same way as the drag; the opposite limit
			// leaves -10 untouched.
			Assert.Equal(new Vector3(0, 0, -4), VehicleDragModule.LimitDragDotProduct(new Vector3(0, 0, -10), new Vector3(0, 0, -4)));
			Assert.Equal(new Vector3(0, 0, -10), VehicleDragModule.LimitDragDotProduct(new Vector3(0, 0, -10), new Vector3(0, 0, 4)));
		}

		[Fact]
		public void ForcesCommandSumsTheForcesWithDrag()
		{
			var constants = ConfigurableConstantsNow.Instance.FinalConstants;
			try
			{
				string output = Run.Example("forces", "Propulsion:0,0,1000@0,1,0", "Gravity:0,-9810,0", "Buoyancy:0,5000,0#2,0,0", "--v", "0,0,300", "--kg", "10", "--rot", "0,90,0", "--factors", "propulsion=2,buoyancy=0.5");
				// Propulsion doubled to 2000 at (0, 1, 0) gives torque x 2000; buoyancy halved to
				// 2500 at (2, 0, 0) gives torque z 5000; y is -9810 + 2500 = -7310.
				Assert.Contains("net force (0.00, -7310.00, 2000.00), torque (2000.00, 0.00, 5000.00)", output);
				Assert.Contains("with drag (0.00, 0.00, -49500.50): net force (0.00, -7310.00, -47500.50)", output);
				Assert.Contains("rigidbody received force (0.00, -7310.00, -47500.50), torque (2000.00, 0.00, 5000.00)", output);
			}
			finally
			{
				// The factors live in the shared constants, so they are reset to 1 for the tests
				// that follow.
				constants.GetAttribute<PropulsionForceFactorAttribute>().Value = 1;
				constants.GetAttribute<BuoyancyFactorAttribute>().Value = 1;
			}
		}

		[Fact]
		public void ForcesAddedBeyondTheCapacityAreKept()
		{
			// Capacity 1 with two forces added checks that the extra one is kept rather than
			// dropped.
			var forces = new VehicleForces(1);
			forces.Add(new ComForce().Initialise(Vector3.up, enumForceType.Gravity));
			forces.Add(new ForceAtGlobalPoint().Initialise(Vector3.right, Vector3.up, enumForceType.Gravity));
			var total = forces.CalculateRequestedForces(Vector3.zero, Vector3.zero, Quaternion.identity);
			Assert.Equal(new Vector3(1, 1, 0), total.Force);
			// The force (1, 0, 0) applied at (0, 1, 0) gives up × right = (0, 0, -1).
			Assert.Equal(new Vector3(0, 0, -1), total.Torque);
			Assert.Equal(2, forces.LastForceCount);
		}

		[Fact]
		public void MassCommandFollowsTheBlocks()
		{
			string output = Run.Example("mass", "0,0,0:2", "6,0,0:3", "--add", "0,4,0:5", "--pos", "10,0,0");
			// LCOM x is (0·2 + 6·3)/5 = 3.6, shown rounded as 3.5, and GCOM adds the position 10
			// to the rounded value, giving 13.5.
			Assert.Contains("after Initialise: mass 5 kg, LCOM (3.60, 0.00, 0.00) (rounded (3.50, 0.00, 0.00)), GCOM (13.50, 0.00, 0.00)", output);
			Assert.Contains("after BlockAdded (block at (0.00, 4.00, 0.00), 5 kg): mass 10 kg, LCOM (1.80, 2.00, 0.00) (rounded (2.00, 2.00, 0.00))", output);
			// Losing the 2 kg block leaves x 18/8 = 2.25 and y 20/8 = 2.5; the rigidbody gets the
			// rounded centre.
			Assert.Contains("after BlockLost (block at (0.00, 0.00, 0.00), 2 kg): mass 8 kg, LCOM (2.25, 2.50, 0.00) (rounded (2.00, 2.50, 0.00)), GCOM (12.00, 2.50, 0.00)", output);
			Assert.Contains("rigidbody: mass 8, centre of mass (2.00, 2.50, 0.00)", output);
		}

		[Fact]
		public void TheShownCentreOfMassEasesTowardTheNewOne()
		{
			var construct = new HostConstruct().Build(new[] {new HostBlock(new Vector3(4, 0, 0))});
			var mass = ((HostMass) construct.Module<ITotalMass>()).Mass;
			// With one block the filtered LCOM sits on it at 4; after a block at -4 the true LCOM
			// is 0, and each 0.5 s call eases it one unit closer, to 3 then 2.
			Assert.Equal(4f, mass.GetFilteredUnroundedLcom(new Timer()).x, 2);
			construct.AddBlock(new HostBlock(new Vector3(-4, 0, 0)));
			Assert.Equal(3f, mass.GetFilteredUnroundedLcom(new Timer()).x, 2);
			Assert.Equal(2f, mass.GetFilteredUnroundedLcom(new Timer()).x, 2);
		}

		[Fact]
		public void ExplosionCommandCapsTheSpeedGained()
		{
			string output = Run.Example("explosion", "1000000@0,0,-10:5", "0@3,0,0:1", "--kg", "1000");
			Assert.Contains("explosion 1000000@0,0,-10:5: 500000 toward (0.00, 0.00, 1.00)", output);
			Assert.Contains("explosion 0@3,0,0:1: no push", output);
			// 50000 impulse over 1000 kg is a speed gain of 50.
			Assert.Contains("step 1: impulses (0.00, 0.00, 50000.01); speed gained 50, speed history 50", output);
			Assert.Contains("step 2: impulses (0.00, 0.00, 1000.00); speed gained 1, speed history 50", output);
		}

		[Fact]
		public void SmokeCommandGivesTheVisibleFraction()
		{
			string output = Run.Example("smoke", "--sensor", "0,0,0", "--box", "-5,-5,95:5,5,105", "0,0,50:20:0.5", "--seed", "3");
			Assert.Contains("visible fraction: 0.5\n", output);
			Assert.Contains("visibility at a random point: 0.136", output);
		}

		[Fact]
		public void EachSmokeCaseTakesItsShareOfTheTarget()
		{
			// The target box face is 10 by 10, an area of 100, seen from the origin along +z at
			// range 100.
			var box = new HostBox(new Vector3(-5, -5, 95), new Vector3(5, 5, 105));
			float Check(params (float x, float z, float radius, float density)[] clouds) => SmokeObscuration.SmokeCheck(Vector3.zero, Vector3.forward, 100, box,
				clouds.Select(c => new HostSmoke {Position = new Vector3(c.x, 0, c.z), Radius = c.radius, Density = c.density}));
			// A cloud covering the whole view at density 0.25 leaves 0.75 visible.
			Assert.Equal(0.75f, Check((0, 50, 20, 0.25f)), 4);
			// A radius 1 cloud halfway to the target covers a radius 2 disc there, 4π of the 100
			// area, scaled by density 0.5.
			Assert.Equal(1 - 0.5f * 4 * Mathf.PI / 100, Check((0, 50, 1, 0.5f)), 4);
			float crossing = Check((3, 50, 1, 1));
			// Off centre at x = 3 the disc reaches past the target's edge, so less is hidden than
			// in the centred case.
			Assert.InRange(crossing, 1 - 4 * Mathf.PI / 100 + 0.001f, 0.999f);
			// Two clouds of density 0.7 along the line leave nothing visible, and so does a cloud
			// around the sensor.
			Assert.Equal(0f, Check((0, 50, 20, 0.7f), (0, 60, 20, 0.7f)));
			Assert.Equal(0f, Check((0, 1, 2, 0.1f)));
			// To the side, off the line, behind the sensor or beyond the target, a cloud hides
			// nothing.
			foreach (var outside in new[] {(30f, 50f, 1f, 1f), (3f, 0f, 2f, 1f), (0f, -10f, 2f, 1f), (0f, 150f, 2f, 1f)})
				Assert.Equal(1f, Check(outside));
		}

		[Fact]
		public void TurretCommandSlewsTheWayTheArcAllowsAndShowsItsTable()
		{
			string output = Run.Example("turret", "--arc", "-170,170,-10,60", "--target", "150,0", "--target", "-150,0", "--steps", "9", "--check", "0,1,1", "--check", "0,0,-1", "--set", "minel", "-20");
			Assert.Contains("disallowed azimuth 180, azimuth not disallowed False", output);
			Assert.Contains("toward azimuth 150, elevation 0:\nstep 1: azimuth 10, elevation 0\n", output);
			Assert.Contains("toward azimuth -150, elevation 0:\nstep 1: azimuth 80, elevation 0\n", output);
			Assert.Contains("CheckArc 0,1,1: True, last good direction (0.00, 1.00, 1.00)", output);
			Assert.Contains("CheckArc 0,0,-1: False", output);
			Assert.Contains("#2 [slider] <<Min>>imum <<Az>>imuth: -170 = -170 (-180 .. 180)\n", output);
			Assert.Contains("--set minel \"-20\"\n=== Firing arc ===", output);
			Assert.Contains("#4 [slider] <<Min>>imum <<El>>evation: -20 = -20 (-180 .. 180)", output);
		}

		[Fact]
		public void ABlockedTurretStillMovesTheAxisThatIsClear()
		{
			var construct = new HostConstruct();
			IOverlapCheckManager<HostConstruct> turret = new HostOverlap(AxesCount.TwoAxis, 25, 60);
			for (int step = 0; step < 5; step++)
				turret.RunDesiredAzEl(120, 50, construct, construct, null, 0.5f);
			// Azimuth stops at 20 while elevation still reaches its goal of 50.
			Assert.Equal(20f, turret.CurrentAzimuth, 3);
			Assert.Equal(50f, turret.CurrentElevation, 3);
		}

		[Fact]
		public void AFlippedArcAllowsOnlyOutsideItsLimits()
		{
			var arc = new WeaponFiringArc(1);
			arc.LimitationsEnabled.Us = true;
			arc.FlipAz.Us = true;
			arc.MinPlatformAz.Us = 90;
			arc.MaxPlatformAz.Us = 150;
			// Converts a bearing to a direction, counting from +z toward +x.
			Vector3 Bearing(float degrees) => new Vector3(Mathf.Sin(degrees * Mathf.Deg2Rad), 0, Mathf.Cos(degrees * Mathf.Deg2Rad));
			// Flipped limits of 90 and 150 disallow their middle, 120, and allow bearings outside
			// that range.
			Assert.Equal(120f, arc.DisallowedAzimuth);
			Assert.False(arc.CheckArc(Bearing(120), Quaternion.identity));
			Assert.True(arc.CheckArc(Bearing(170), Quaternion.identity));
			Assert.True(arc.CheckArc(Bearing(30), Quaternion.identity));
			// The last accepted check, bearing 30, is kept as the last good direction.
			Assert.Equal(Bearing(30).x, arc.LastGoodLocalDirection.x, 4);
		}

		[Fact]
		public void MotionCommandGivesTheRatesAtAPoint()
		{
			string output = Run.Example("motion", "0,0,0@0,0,10", "0,2,0@0,0,12");
			Assert.Contains("frame 0,0,0@0,0,10: rate at (0.00, 0.00, 10.00) (0.00, 0.00, 10.00), acceleration (0.00, 0.00, 100.00)", output);
			Assert.Contains("frame 0,2,0@0,0,12: rate at (0.00, 0.00, 10.00) (3.49, 0.00, 11.88), acceleration (34.89, 0.00, 18.78); line of sight (0.00, 0.00, 1.00) turns at (0.00, 0.35, 0.00), accelerating (0.00, 3.49, 0.00)", output);
		}
	}
}

/*
 * Draws circles as line segments and hides the parts of each circle that lie inside another circle
 * of the same team, so overlapping same-team circles show only their outer edge. The first pass
 * turns each pairwise intersection into an angle cutout and marks circles enclosed by a larger
 * one. The second pass walks each non-enclosed circle in 10° steps. Segments that meet a cutout
 * are trimmed to end exactly at its edge.
 */
using System.Collections.Generic;
using SeltaVel.Core.Help;
using UnityEngine;

namespace SeltaVel.Core.Drawing
{
	public class CircleOverlayer
	{
		public List<Circ> Circles = new List<Circ>();

		public float Width = 1f;

		public void Run(IVectorLineWrapper VL)
		{
			foreach (var circle in Circles)
			{
				circle.CutOuts.Clear();
				circle.Encased = false;
				foreach (var other in Circles)
				{
					if (circle != other)
					{
						if (circle.Team == other.Team)
						{
							// Offsets use x and z for the angle and sin/cos placement, so circles
							// are laid out in the XZ plane.
							var offset = other.P - circle.P;
							var distance = offset.magnitude;
							var direction = offset / distance;
							if (distance < circle.R + other.R)
							{
								if (distance > Mathf.Abs(circle.R - other.R))
								{
									// Law of cosines gives the distance from this centre to the
									// shared chord, and acos gives the half-width of the hidden
									// arc. 57.29578 converts radians to degrees. For example, two
									// circles of R 5 at distance 6 give a chord distance of 3 and
									// a half angle of 53.13°.
									var chordDistance = (distance * distance - other.R * other.R + circle.R * circle.R) / (distance * 2f);
									var halfAngle = Mathf.Acos(chordDistance / circle.R) * 57.29578f;
									var centreAngle = Angles.TwoDVectorToClockwiseAngle(new Vector2(direction.x, direction.z)) * 57.29578f;
									var startAngle = centreAngle - halfAngle;
									var endAngle = centreAngle + halfAngle;
									// After wrapping, an arc across 0° can have start > end, which
									// IsPresent treats as wrapping.
									startAngle = Angles.FixRot(startAngle);
									endAngle = Angles.FixRot(endAngle);
									circle.CutOuts.Add(new Vector2(startAngle, endAngle));
								}
								else if (other.R > circle.R)
								{
									// A circle fully inside a larger same-team circle is skipped.
									// Concentric circles of equal radius fall into neither branch.
									circle.Encased = true;
								}
							}
						}
					}
				}
			}

			var lastWasPresent = true;
			var step = 10f * 0.017453292f;
			foreach (var c in Circles)
			{
				lastWasPresent = true;
				if (c.Encased)
				{
					continue;
				}

				for (var n = 0; n < 360; n += 10)
				{
					var angle = 0.017453292f * n;
					// The segment at n=0 starts at -10°, which closes the loop over 350–360°.
					if (c.IsPresent(n))
					{
						if (!lastWasPresent)
						{
							// IsPresent is called again at the previous angle to reload the cutout
							// just left. Its end then becomes the start of this segment.
							c.IsPresent(n - 10);
							var lastUsable = c.GetLastUsable(n) * 0.017453292f;
							VL.Line(c.P + new Vector3(Mathf.Sin(lastUsable), 0, Mathf.Cos(lastUsable)) * c.R,
								c.P + new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)) * c.R, c.Color, Width);
						}
						else
						{
							VL.Line(c.P + new Vector3(Mathf.Sin(angle - step), 0, Mathf.Cos(angle - step)) * c.R,
								c.P + new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)) * c.R, c.Color, Width);
						}

						lastWasPresent = true;
					}
					else
					{
						// At n=0 there is no previous sample to trim. Otherwise, the line runs
						// from the last present sample to the start of the cutout.
						if (lastWasPresent && n != 0)
						{
							var nextUsable = c.GetNextUsable(n) * 0.017453292f;
							VL.Line(c.P + new Vector3(Mathf.Sin(angle - step), 0, Mathf.Cos(angle - step)) * c.R,
								c.P + new Vector3(Mathf.Sin(nextUsable), 0, Mathf.Cos(nextUsable)) * c.R, c.Color, Width);
						}

						lastWasPresent = false;
					}
				}
			}
		}
	}
}

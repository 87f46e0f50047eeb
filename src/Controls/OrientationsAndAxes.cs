/*
 * Lists the directions, rotations, drives and lettered controls a responding module can run in,
 * plus all and error.
 */
namespace SeltaVel.Common.Controls
{
	public enum OrientationsAndAxes
	{
		all,
		forwards,
		backwards,
		right,
		left,
		up,
		down,
		rightroll,
		leftroll,
		rightyaw,
		leftyaw,
		noseup,
		nosedown,
		primary,
		secondary,
		tertiary,
		a,
		b,
		c,
		d,
		e,
		error
	}
}

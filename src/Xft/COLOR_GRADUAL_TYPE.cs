/*
 * Ways a color gradient advances: clamp, loop, reverse, or follow a curve.
 */
namespace Xft
{
public enum COLOR_GRADUAL_TYPE
{
	CLAMP,
	LOOP,
	REVERSE,
	CURVE
}
}

/*
 * Emission modes: by rate, by distance, or by curve.
 */
namespace Xft{
public enum EEmitWay
{
	ByRate,
	ByDistance,
	ByCurve,
}
}

/*
 * Lists the MAGTYPE choices, fixed or curve, with Fixed as zero.
 */
namespace Xft{
public enum MAGTYPE
{
	Fixed,
	Curve
}
}

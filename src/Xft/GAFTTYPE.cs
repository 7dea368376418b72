/*
 * Lists the GAFTTYPE choices, planar or spherical, with Planar as zero.
 */
namespace Xft
{
public enum GAFTTYPE
{
	Planar,
	Spherical
}
}

/*
 * Bomb shapes: planar, spherical or cylindrical, with Planar as zero.
 */
namespace Xft{
public enum BOMBTYPE
{
	Planar,
	Spherical,
	Cylindrical
}
}

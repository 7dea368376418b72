/*
 * Direction shapes: planar, cone, sphere or cylindrical, with Planar as zero.
 */
namespace Xft{
public enum DIRECTION_TYPE
{
	Planar,
	Cone,
	Sphere,
	Cylindrical
}
}

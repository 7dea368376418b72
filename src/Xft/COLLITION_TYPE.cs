/*
 * Collision test kinds: a sphere or a collision layer.
 */
namespace Xft{
public enum COLLITION_TYPE
{
	Sphere,
	CollisionLayer
}
}

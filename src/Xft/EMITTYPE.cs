/*
 * Emitter shapes, from a single point up to a mesh.
 */
namespace Xft
{
public enum EMITTYPE
{
	POINT,
	BOX,
	SPHERE,
	CIRCLE,
	LINE,
	Mesh,
}
}

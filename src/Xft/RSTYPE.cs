/*
 * Three modes with fixed ids: NONE zero, SIMPLE one, CURVE two.
 */
namespace Xft
{
public enum RSTYPE
{
	NONE = 0,
	SIMPLE = 1,
	CURVE = 2,
}
}

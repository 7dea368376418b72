/*
 * How a bomb's effect decays: not at all, linearly, or exponentially.
 */
namespace Xft{
public enum BOMBDECAYTYPE
{
	None,
	Linear,
	Exponential
}
}

/*
 * Choice between doing nothing and enabling the target, then playing it.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay
	}
}

/// <summary>
/// Pairs an AchievementInfo with an integer array of its progress values.
/// </summary>
public struct AchievementProgressInfo
{
	public int[] progress;
	public AchievementInfo ach;
}

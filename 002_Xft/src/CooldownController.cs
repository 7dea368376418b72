using UnityEngine;

/// <summary>
/// A battle-bar slot's cooldown. Locked keeps the slot unusable (empty or out of stock);
/// resetCD ends a running cooldown.
/// </summary>
public class CooldownController : TOEMonoBehavior
{
	public bool Locked;
	public float timeLeft { get; private set; }

	public bool isReady
	{
		get { return !Locked && timeLeft <= 0; }
	}

	public void startCooldown(float seconds)
	{
		timeLeft = seconds;
	}

	void resetCD()
	{
		timeLeft = 0;
	}

	void Update()
	{
		if(!isGamePaused && timeLeft > 0)
		{
			timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
		}
	}

	/// <summary>The time left in whole seconds ("3s"), empty when none.</summary>
	public string GetTooltip()
	{
		return (timeLeft > 0) ? Mathf.CeilToInt(timeLeft) + "s" : string.Empty;
	}
}

using UnityEngine;

/// <summary>
/// A battle-bar slot's cooldown: seconds for gear and troops, the player's matches for a spell.
/// Locked keeps the slot unusable (empty or out of stock); resetCD ends a running cooldown.
/// </summary>
public class CooldownController : TOEMonoBehavior
{
	public bool Locked;
	public float timeLeft { get; private set; }
	/// <summary>Player matches still to make before a spell is ready.</summary>
	public int matchesLeft;

	public bool isReady
	{
		get { return !Locked && timeLeft <= 0 && matchesLeft <= 0; }
	}

	public void startCooldown(float seconds)
	{
		timeLeft = seconds;
	}

	void resetCD()
	{
		timeLeft = 0;
	}

	/// <summary>BattleFieldLogic calls it for each match the player makes.</summary>
	public void playerMatched()
	{
		if(matchesLeft > 0)
		{
			matchesLeft--;
		}
	}

	void Update()
	{
		if(!isGamePaused && timeLeft > 0)
		{
			timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
		}
	}

	/// <summary>The time left in whole seconds ("3s") or the matches left ("2 matches"), empty when none.</summary>
	public string GetTooltip()
	{
		if(matchesLeft > 0)
		{
			return matchesLeft + (matchesLeft == 1 ? " match" : " matches");
		}
		return (timeLeft > 0) ? Mathf.CeilToInt(timeLeft) + "s" : string.Empty;
	}
}

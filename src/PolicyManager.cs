using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The city's answers to the policies of the policies sheet. A policy is asked once the player
/// has beaten its spawn level.
/// </summary>
[Serializable]
public class PolicyManager
{
	public string lockedCulture;
	public List<PolicyDecision> decisions = new List<PolicyDecision>();
	[NonSerialized]
	private PlayerInfo player;

	public void setPlayer(PlayerInfo owner)
	{
		player = owner;
	}

	public int unansweredPolicyCount()
	{
		int count = 0;
		foreach (StaticPolicyData policy in GameDataManager.Instance().policyData)
		{
			if (policy.spawnLevel <= player.stats.getHighestLevelBeaten()
				&& !decisions.Exists(d => d.policyName == policy.policyName))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Records the city's answer to a policy. Once every policy asked so far is answered, the
	/// culture with the most points is locked, if any has points; a locked culture stays.
	/// </summary>
	public void answerPolicy(string policyName, int answer)
	{
		PolicyDecision decision = new PolicyDecision();
		decision.policyName = policyName;
		decision.policyAnswer = answer;
		decisions.Add(decision);
		if (lockedCulture != null || unansweredPolicyCount() > 0) return;
		int best = 0;
		foreach (string culture in new string[] { Strings.CITY_CULTURE_REPUBLIC, Strings.CITY_CULTURE_MARTIAL, Strings.CITY_CULTURE_ELEMENTAL, Strings.CITY_CULTURE_DRUIDIC })
		{
			if (getCultureValue(culture) > best)
			{
				best = getCultureValue(culture);
				lockedCulture = culture;
			}
		}
	}

	/// <summary>The answered policies with their static data.</summary>
	private List<PlayerPolicyData> getAnswers()
	{
		List<PlayerPolicyData> answers = new List<PlayerPolicyData>();
		foreach (StaticPolicyData policy in GameDataManager.Instance().policyData)
		{
			PolicyDecision d = decisions.Find(x => x.policyName == policy.policyName);
			if (d != null && d.policyAnswer >= 0 && d.policyAnswer < policy.answers.Length)
			{
				PlayerPolicyData ppd = new PlayerPolicyData();
				ppd.policy = policy;
				ppd.playerAnswer = policy.answers[d.policyAnswer];
				answers.Add(ppd);
			}
		}
		return answers;
	}

	/// <summary>The city's points in a culture: the sum of its chosen answers' values; 0 for none (null).</summary>
	public int getCultureValue(string culture)
	{
		if (culture == null) return 0;
		int value = 0;
		foreach (PlayerPolicyData ppd in getAnswers())
		{
			value += ppd.playerAnswer.getCultureValue(culture);
		}
		return value;
	}

	/// <summary>The sum of the "townhallCostBonus=x" entries of the chosen answers' meta data.</summary>
	public float getTownhallCostBonus()
	{
		float bonus = 0;
		foreach (PlayerPolicyData ppd in getAnswers())
		{
			string meta = ppd.playerAnswer == null ? null : ppd.playerAnswer.metaData;
			if (meta != null && meta.StartsWith("townhallCostBonus="))
			{
				bonus += float.Parse(meta.Substring("townhallCostBonus=".Length), System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		return bonus;
	}
}

using UnityEngine;

/// <summary>
/// The policy window: the first unanswered policy with its answers. A clicked answer is the city's
/// decision; the window then closes and the answer's result shows in a confirmation popup.
/// </summary>
public class PolicyPopupController : TOEMonoBehavior
{
	public UILabel EventLabel;
	public UILabel TextLabel;
	public UILabel QuestionLabel;
	/// <summary>One clickable label per answer slot; those without an answer are hidden.</summary>
	public UILabel[] AnswerLabels;

	private StaticPolicyData policy;

	// Use this for initialization
	void Start ()
	{
		PlayerInfo info = getPlayerData();
		foreach (StaticPolicyData p in getGameData().policyData)
		{
			if (p.spawnLevel <= info.stats.getHighestLevelBeaten() && !info.policies.decisions.Exists(d => d.policyName == p.policyName))
			{
				policy = p;
				break;
			}
		}
		EventLabel.text = policy.eventName;
		TextLabel.text = policy.policyText;
		QuestionLabel.text = "Question " + policy.questionNumber;
		for (int a = 0; a < AnswerLabels.Length; a++)
		{
			StaticPolicyAnswer answer = a < policy.answers.Length ? policy.answers[a] : null;
			AnswerLabels[a].gameObject.SetActive(answer != null);
			if (answer != null) AnswerLabels[a].text = answer.answer;
		}
	}

	public void OnAnswerClicked(GameObject button)
	{
		for (int a = 0; a < AnswerLabels.Length; a++)
		{
			if (AnswerLabels[a].gameObject == button)
			{
				getPlayerData().policies.answerPolicy(policy.policyName, a);
				getGM().savePlayerData();
				// showConfirm closes this window first; either button closes the result.
				ConfirmationPopupController result = SystemMenuController.instance.showConfirm(policy.eventName, policy.answers[a].resultText);
				result.callback = delegate(int b) { SystemMenuController.instance.closeModal(); };
				return;
			}
		}
	}
}

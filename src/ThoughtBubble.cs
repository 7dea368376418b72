using UnityEngine;

/// <summary>
/// A citizen's thought over its head: grows in from nothing, shows for timer seconds (held while a
/// modal is open) and then goes, ending the citizen's voice.
/// </summary>
public class ThoughtBubble : TOEMonoBehavior
{
	public enum DisplayState { HIDDEN, OPEN, MODAL_OPEN }

	public DisplayState displayState;
	public float timer;
	public Citizen ctzn;
	public CitizenThoughtInfo thought;
	private Vector3 fullScale;
	private float shownFor;
	private static Vector3 NAMEPLATE_OFFSET = new Vector3(0.0f, 1.4f, 0.0f);
	private static float GROW_TIME = .25f;

	public void SetStartScale()
	{
		fullScale = transform.localScale;
		transform.localScale = Vector3.zero;
		shownFor = 0;
	}

	public void ShowBubble()
	{
		displayState = DisplayState.OPEN;
		UILabel label = GetComponentInChildren<UILabel>();
		if (label != null && thought != null)
		{
			label.text = thought.description;
		}
	}

	public Vector3 getNamePlateOffset()
	{
		return NAMEPLATE_OFFSET;
	}

	void Update()
	{
		if (displayState == DisplayState.HIDDEN)
		{
			return;
		}
		displayState = isModalOpen() ? DisplayState.MODAL_OPEN : DisplayState.OPEN;
		if (displayState == DisplayState.MODAL_OPEN)
		{
			return;
		}
		shownFor += Time.deltaTime;
		transform.localScale = Vector3.Lerp(Vector3.zero, fullScale, Mathf.Clamp01(shownFor / GROW_TIME));
		timer = Mathf.Max(timer - Time.deltaTime, 0);
		if (timer == 0)
		{
			displayState = DisplayState.HIDDEN;
			if (ctzn != null)
			{
				ctzn.bubble = false;
				ctzn.EndVoiceSoundFX();
			}
			Destroy(gameObject);
		}
	}
}

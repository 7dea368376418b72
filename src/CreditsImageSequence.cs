using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the credits' images one after another: each flies in on a UITexture, its label follows,
/// both rest and fade. When the fading image reaches respondAlpha the next one starts on the other
/// texture and label, and after the last image the first comes again. Escape leaves the credits
/// for the main menu.
/// </summary>
public class CreditsImageSequence : TOEMonoBehavior
{
	public CreditsImageInfo[] images;
	// Used in turn, so an image can fade while the next flies in.
	public UITexture[] imageTextures;
	public UILabel[] imageLabels;
	public Vector3 imageStartPosition;
	public Vector3 labelStartPosition;
	public float respondAlpha = 0.5f;

	private List<CreditsImageInfo> showing = new List<CreditsImageInfo>();
	private int nextImage = 0;
	private int started = 0;

	void Start()
	{
		ShowNext();
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape) && currentModal == null)
		{
			getGM().LoadLevel(Strings.SCENE_MAIN);
			return;
		}

		float dTime = Time.deltaTime;
		foreach (CreditsImageInfo info in showing.ToArray())
		{
			switch (info.currentState)
			{
				case CreditsImageInfo.ImageState.MOVING_ONSCREEN:
				case CreditsImageInfo.ImageState.MOVING_ONSCREEN_LBL:
					info.UpdateMovement(dTime);
					break;
				case CreditsImageInfo.ImageState.AT_REST:
					info.UpdateRest(dTime);
					break;
				case CreditsImageInfo.ImageState.FADING_OUT_REPOND:
				case CreditsImageInfo.ImageState.FADING_OUT:
					if (info.UpdateFadeOut(respondAlpha))
						ShowNext();
					break;
				default:
					showing.Remove(info);
					break;
			}
		}
	}

	private void ShowNext()
	{
		if (images == null || images.Length == 0)
			return;
		CreditsImageInfo info = images[nextImage];
		int slot = started % imageTextures.Length;
		info.Go(imageTextures[slot], imageLabels[slot]);
		info.SetLocalPositions(imageStartPosition, labelStartPosition);
		if (!showing.Contains(info))
			showing.Add(info);
		nextImage = (nextImage + 1) % images.Length;
		started++;
	}
}

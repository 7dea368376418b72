using System;
using UnityEngine;

/// <summary>
/// The options popup: resolution list, quality buttons (these may change the quality live) and the
/// citizen voice toggle. OK applies and saves the settings; cancel puts the quality back and closes.
/// </summary>
public class OptionsPopupController : TOEMonoBehavior
{
	public ResolutionOptions resolutionOptions;
	public RadioButtons qualityButtons;
	public UICheckbox voiceCheckbox;

	private string oldQuality;

	void Start()
	{
		oldQuality = QualitySettings.names[QualitySettings.GetQualityLevel()];
		qualityButtons.SetSelected(oldQuality);
		voiceCheckbox.isChecked = getGM().globalData.ctznVoiceOn;
	}

	public void OnOKButton()
	{
		GlobalData gd = getGM().globalData;
		gd.quality = qualityButtons.selectedButton.gameObject.name.Replace("Checkbox", string.Empty);
		oldQuality = gd.quality;
		gd.ctznVoiceOn = voiceCheckbox.isChecked;
		AudioSceneController.getController("voice").UpdateVolume();

		// The list holds "1024x768" style sizes. The chosen size is recorded, then applied: Unity
		// changes Screen's size only when the frame ends.
		string[] size = resolutionOptions.popupList.selection.Split('x');
		gd.resolutionWidth = int.Parse(size[0]);
		gd.resolutionHeight = int.Parse(size[1]);
		gd.fullScreen = Screen.fullScreen;
		gd.UpdateResolutionDisplay(false);

		getGM().save();
		closeModal();
	}

	public void cancelChanges()
	{
		closeModal();
	}

	/// <summary>
	/// However the popup closes (OK, cancel, or an Escape that the main scene's menu or the city's
	/// HUD turns into a plain close), the quality left is the one saved.
	/// </summary>
	void OnDestroy()
	{
		setQualityLevel(oldQuality);
	}

	private static void setQualityLevel(string name)
	{
		int i = Array.IndexOf(QualitySettings.names, name);
		if (i >= 0)
		{
			QualitySettings.SetQualityLevel(i);
		}
	}
}

/*
 * Fills one achievement row with a title, description, category icon, an optional progress bar and
 * a "new" marker, and shows a progress tooltip on hover. The list calls setAchievementInfo,
 * setAchievementProgressInfo and isNew. The pop-up notice also reads achievementInfo, Title and
 * lifespan.
 */
using UnityEngine;

public class AchievementRendererController : TOEMonoBehavior
{
	private AchievementProgressInfo _progressInfo;
	private AchievementInfo _info;
	public UILabel Title;
	public UILabel Desc;
	public UISprite icon;
	public UISprite IndicatorBG;
	public UISprite Indicator;
	public UISprite NewIndicator;
	/// <summary>
	/// The info that setAchievementInfo last showed, so a pop-up row has it too.
	/// </summary>
	public AchievementInfo achievementInfo
	{
		get {return _info;}
	}
	/// <summary>
	/// Placeholders are substituted in OnTooltip.
	/// </summary>
	private string TOOLTIP = ("[current] of [total] = [percent]%");

	bool showingMyTT = false;
	/// <summary>
	/// Driven by AchievementScreenDisplay: 100 means sliding in, then it counts down from 2
	/// seconds.
	/// </summary>
	public float lifespan = 0f;
	
	// Use this for initialization
	void Awake () 
	{
		if(NewIndicator != null)
			NewIndicator.enabled = false;
	}
	
	void Start ()
	{
		// Negates the collider's y centre once, when the row starts.
		BoxCollider b = collider as BoxCollider;
		if(b != null)
		{
			Vector3 c = b.center;
			c.y *= -1;
			b.center = c;
		}
	}
	
	void OnTooltip(bool show)
	{
		if(show && _progressInfo.ach != null)
		{
			int[] progress = _progressInfo.progress;
			// Only partly done items with a total of at least 2 get text; 3 of 8 gives 37.5,
			// rounded to "3 of 8 = 38%".
			if (progress[1] >= 2 && progress[0] < progress[1])
			{
				float percent = Mathf.Round(((float)progress[0] / progress[1]) * 100);
				string wording = TOOLTIP.Replace("[current]", progress[0].ToString()).Replace("[total]", progress[1].ToString()).Replace("[percent]", percent.ToString());
				UITooltip_Title.ShowTitleText(_progressInfo.ach.name, wording, true);
				return;
			}
		}
		UITooltip_Title.ShowTitleText(null, null, false);
	}
	
	public void setAchievementInfo(AchievementInfo info, bool playerKnows)
	{
		_info = info;
		string desc = info.description;
		// Descriptions may embed the player's city name through the [CityName] placeholder.
		if (desc.IndexOf("[CityName]") > -1)
		{
			desc = desc.Replace("[CityName]", getPlayerData().cityName);
		}
		Title.text = info.name;
		Desc.text = desc;
		
		// The bar is hidden by default; setAchievementProgressInfo re-enables it when the ratio is
		// above zero.
		if(IndicatorBG != null && Indicator != null)
		{
			IndicatorBG.enabled = false;
			Indicator.enabled = false;
		}
		
		if(playerKnows)
		{
			setIcon(info.category.ToLower());
			Title.alpha = 255f;
			Desc.alpha = 255f;
		}
		else
		{
			// Unknown achievements are dimmed and get a question-mark icon nudged 6 right and 3
			// down. The nudge is relative, so calling this twice on the same row moves the icon
			// twice.
			Title.alpha = 0.5f;
			Desc.alpha = 0.5f;
			icon.spriteName = "question_mark";
			Vector3 vec = icon.transform.localPosition;
			vec.x += 6;
			vec.y -= 3;
			icon.transform.localPosition = vec;
		}
	}
	
	public void isNew(bool tf)
	{
		if(NewIndicator != null)
			NewIndicator.enabled = tf;
	}
	
	public void setAchievementProgressInfo(AchievementProgressInfo pi)
	{
		_progressInfo = pi;
		// Progress rows are drawn as not known yet: dimmed, with the question mark.
		setAchievementInfo(pi.ach, false);
		int[] progress = pi.progress;
		float ratio = (float)progress[0]/progress[1];
		if(ratio > 0)
		{
			IndicatorBG.enabled = true;
			Indicator.enabled = true;
			// A full bar is 86.3 units wide; 3 of 8 gives about 32.4.
			Indicator.transform.localScale = new Vector3(86.3f * ratio, 10, 1);
		}
	}
	
	void setIcon(string category)
	{
		string name = "Achievement";
		
		// "conquest" and any unlisted category both map to "AchievementTower".
		if(category == "city")
			name += "City";
		else if(category == "troop")
			name += "Troops";
		else if(category == "rune")
			name += "Runes";
		else if(category == "conquest")
			name += "Tower";
		else if(category == "collector")
			name += "Collections";
		else if(category == "negative")
			name += "Negative";
		else
			name += "Tower";
		
		icon.spriteName = name;
	}
}

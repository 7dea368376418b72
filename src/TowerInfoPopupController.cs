/*
 * Fades a tower's level info panel in or out. setLevelData with a level fills in the name, level
 * number and rewards and starts a fade in, and null starts a fade out. Update then steps alpha per
 * second until it reaches 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerInfoPopupController : TOEMonoBehavior 
{
	public UILabel HeaderLabel;
	public UILabel LevelInfoLabel;
	public UIPanel InfoPanel;

	private float fadeSpeed;

	// Use this for initialization
	void Start ()
	{

		fadeSpeed = 0;
		InfoPanel.alpha = 0;
	}

	void Update() {
		if(fadeSpeed != 0) {
			// At 3.25 per second a full fade takes about 0.31 s.
			InfoPanel.alpha += (fadeSpeed * Time.deltaTime);
			if(InfoPanel.alpha <= 0 || InfoPanel.alpha >= 1) {
				fadeSpeed = 0;
			}
		}
	}

	public void setLevelData(LevelInfo lvlInfo){

		if(lvlInfo != null ){
			
			HeaderLabel.text = lvlInfo.name;
			
			fadeSpeed = 3.25f;

			string statString = "Level " + lvlInfo.level;
			List<string> battleInfo = getPlayerData().getBattleRewardsInfo(lvlInfo, null);
			if(battleInfo != null && battleInfo.Count > 0) {
				statString += "\nRewards:";
				foreach(string s in battleInfo) {
					statString += "\n" + s;
				}
			}
			statString += "\nClick for Report!";			
			LevelInfoLabel.text = statString;
		}else{
			//close it up
			fadeSpeed = -3.25f;
		}
	}
}

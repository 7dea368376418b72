/*
 * Polls the player's newly earned achievements twice a second and spawns one notice row for each.
 * Rows queue in displayedItems and animate one at a time as currentItem: slide along y from startY
 * to finalY, hold for about two seconds, slide back, then get destroyed while the next queued row
 * starts. Each row's lifespan field holds its animation stage. StartPoppingAchievement plays the
 * sound and forwards to CheckSteamAchievement whenever a row becomes current.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementScreenDisplay : TOEMonoBehavior
{
	public GameObject Container;
	public GameObject ScreenDisplayItem;
	private List<AchievementRendererController> displayedItems;
	private AchievementRendererController currentItem = null;
	private float tmp;
	
	private float startX = -160;
	private float finalX = -8;
	
	private float startY = 107;
	private float finalY = 23;
	
	/// <summary>
	/// Large so nothing is polled before Start sets it to 10, which delays the first poll by ten
	/// seconds.
	/// </summary>
	private float nextPollTime = 5000000;
	public float PollTimeView = 0;
	public int AchieveCount = 0;
	
	// Use this for initialization
	void Start ()
	{
		displayedItems = new List<AchievementRendererController>();
		nextPollTime = 10;
	}
	
	/// <summary>
	/// On LEFT the notices sit on the right side, otherwise on the left. startX sets where
	/// new items spawn.
	/// </summary>
	public void setBattleFieldSide(CASTLE_LOCATION loc)
	{
		UIAnchor anchor = Container.GetComponent<UIAnchor>();
		if (anchor == null)
		{
			Debug.Log("Cannot set battle field side for achievements");
			return;
		}
		
		// Update moves rows only along y; startX sets the spawn x, and finalX is read by
		// oldUpdate.
		if(loc == CASTLE_LOCATION.LEFT)
		{
			anchor.side = UIAnchor.Side.Right;
			startX = 37f;
			finalX = -317f;
		}
		else
		{
			anchor.side = UIAnchor.Side.Left;
			startX = -343f;
			finalX = -8f;
		}
	}
	
	void Update()
	{
		if(currentItem != null)
		{
			Transform t = currentItem.transform;
			Vector3 pos = t.localPosition;
			// Spawned rows start at 100. Each frame moves 10% of the remaining distance toward
			// finalY, and within 0.01 lifespan drops to 2, starting the hold.
			if(currentItem.lifespan > 90)
			{
				currentItem.transform.localPosition = Vector3.Lerp(pos, new Vector3(pos.x,finalY,pos.z), 0.1f);
				if(Mathf.Abs(currentItem.transform.localPosition.y - finalY) < 0.01)
				{
					currentItem.lifespan = 2;
				}
			}
			else
			{
				currentItem.lifespan -= Time.deltaTime;
				if(currentItem.lifespan < 0)
				{
					// Once the hold goes negative the row eases back to startY, is removed and
					// destroyed, and the next queued row becomes current.
					currentItem.transform.localPosition = Vector3.Lerp(pos, new Vector3(pos.x,startY,pos.z), 0.1f);
					if(Mathf.Abs(currentItem.transform.localPosition.y - startY) < 0.01)
					{
						displayedItems.Remove(currentItem);
						Destroy(currentItem.gameObject);
						currentItem = null;
						
						if(displayedItems.Count > 0)
						{
							currentItem = displayedItems[0];
							StartPoppingAchievement();
						}
					}
				}
			}
		}
		
		
		nextPollTime -= Time.deltaTime;
		PollTimeView = nextPollTime;
		if(nextPollTime < 0)
		{
			// One achievement is taken per poll, so three earned together appear at 0.5-second
			// intervals.
			nextPollTime = 0.5f;
			PlayerInfo pi = getPlayerData();
			if(pi != null)
			{
				List<PlayerAchievement> newlyAchieved = pi.achievements.achievedSinceLastPoll;
				if(newlyAchieved != null)
				{
					// Records the backlog before this poll's item is removed.
					AchieveCount = newlyAchieved.Count;
					if(newlyAchieved.Count > 0)
					{
						displayAchieves(newlyAchieved[0]);
						newlyAchieved.RemoveAt(0);
					}
				}
			}
		}
	}
	
	public void displayAchieves(PlayerAchievement pchieve)
	{
		if(pchieve != null)
		{
			GameObject item = NGUITools.AddChild(Container,ScreenDisplayItem);
			AchievementRendererController rc = item.GetComponent<AchievementRendererController>();
			
			item.transform.localPosition = new Vector3(startX,startY,-200);
			displayedItems.Add(rc);
			
			rc.lifespan = 100;
			rc.setAchievementInfo(getGameData().achievementManager.getByName(pchieve.name), true);
			
			// Unity's bool conversion also treats a destroyed row as empty. Only the first spawned
			// row starts popping; later ones wait in displayedItems.
			if(!currentItem)
			{
				currentItem = rc;
				StartPoppingAchievement();
			}
		}
	}
	
	public void displayAchieves(List<PlayerAchievement> pchieve)
	{
		if(pchieve == null)
			return;
		
		for(int i=0; i <pchieve.Count; i++)
		{
			displayAchieves(pchieve[i]);
		}
	}

	/// <summary>
	/// Moves every displayed row along x at once, using startX and finalX instead of the y
	/// positions.
	/// </summary>
	private void oldUpdate()
	{
		for(int i = 0; i < displayedItems.Count; i++)
		{
			AchievementRendererController rc = displayedItems[i];
			Transform t = rc.transform;
			Vector3 pos = t.localPosition;
			if(rc.lifespan > 90)
			{
				rc.transform.localPosition = Vector3.Lerp(pos, new Vector3(finalX,pos.y,pos.z), 0.1f);
				if(Mathf.Abs(rc.transform.localPosition.x - finalX) < 0.01)
				{
					rc.lifespan = 2;
				}
			}
			else
			{
				rc.lifespan -= Time.deltaTime;
				if(rc.lifespan < 0)
				{
					rc.transform.localPosition = Vector3.Lerp(pos, new Vector3(startX,pos.y,pos.z), 0.1f);
					if(Mathf.Abs(rc.transform.localPosition.x - startX) < 0.01)
					{
						displayedItems.RemoveAt(i);
						Destroy(rc.gameObject);
					}
				}
			}
		}
	}

	private void StartPoppingAchievement(){
		AudioSceneController.getController("sound").playClip("achievement_earned", -1f, 0.0f, 0.0f);
		// Passes the row's achievement info and its shown title, with false as the third argument.
		getPlayerData().achievements.CheckSteamAchievement(currentItem.achievementInfo, currentItem.Title.text, false);
	}
}

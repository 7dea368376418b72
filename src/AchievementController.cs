/*
 * Builds the scrollable achievement list, filtered by one category chosen with checkboxes.
 * showAchievements clears the panel, sorts every achievement into completed, in-progress or
 * uncompleted, then stacks rows 80 units apart in four passes: new completed ones first (or all
 * completed ones when completedTop is checked), in-progress ones by descending ratio, uncompleted
 * ones, then the remaining completed ones. Start, orderToggleChanged and categoryClicked each end
 * by rebuilding through showAchievements. The count label counts only the completed rows that were
 * actually placed.
 */
using UnityEngine;

public class AchievementController : TOEMonoBehavior
{
	public UIDraggablePanel DragPanel;
	public GameObject AchievementItemRenderer;
	public UILabel AchieveCountLabel;
	public UICheckbox completedTop;
	public UICheckbox[] categories;
	string currentCategory = "All";
	/// <summary>
	/// Shared x of every row; rows sit at y = 133 - 80 * index, so the fourth row (index 3) lands
	/// at y = -107.
	/// </summary>
	static int xval = -164;
// Use this for initialization
	void Start () 
	{
		// Restores the saved ordering choice and hooks the checkbox to orderToggleChanged by name;
		// categoryClicked(null) keeps the current category, syncs the checkboxes and builds the
		// list.
		PlayerInfo pi = getPlayerData();
		
		completedTop.isChecked = pi.completedAchievesTop;
		completedTop.eventReceiver = gameObject;
		completedTop.functionName = "orderToggleChanged";
		
		categoryClicked(null);
		
		if(UITooltip_Title.CurrentZ == -100)
			UITooltip_Title.SetZ(410,"dec");
	}
	
	void showAchievements()
	{
		int i = 0;
		GameObject child;
		GameObject containerObj = DragPanel.gameObject;
		// Destroy is deferred to the end of the frame, so childCount does not shrink during this
		// loop and every old row is visited.
		for (i = 0; i < containerObj.transform.childCount; ++i)
		{
			child = containerObj.transform.GetChild(i).gameObject;
			Destroy(child);
		}
		DragPanel.ResetPosition();
		AchievementInfo[] achs = getGameData().achievementData;
		AchievementManager pAM = getPlayerData().achievements;
		int achieveCount = 0;
		
		System.Collections.Generic.List<AchievementInfo> completed = new System.Collections.Generic.List<AchievementInfo>();
		System.Collections.Generic.List<AchievementProgressInfo> inprogress = new System.Collections.Generic.List<AchievementProgressInfo>();
		System.Collections.Generic.List<AchievementInfo> uncompleted = new System.Collections.Generic.List<AchievementInfo>();
		
		// Called once, before the sorting loop, with the player's current conquest totals.
		pAM.refreshConquestCache(getPlayerData().stats.getConquestTotals());
		
		for(i=0; i<achs.Length; i++)
		{
			AchievementInfo ach = achs[i];
			// Owned goes to completed. Unowned with showIncomplete false is dropped entirely.
			// Otherwise prog[0] is current and prog[1] is total: a total under 2 or zero progress
			// means uncompleted, so 3 of 10 is in progress but 0 of 10 is not.
			if(pAM.hasAchievement(ach.name))
			{
				completed.Add(ach);
			}
			else if(ach.showIncomplete)
			{
				int[] prog = pAM.achievementProgress(ach.name);
				if(prog[1] < 2 || prog[0] == 0)
				{
					uncompleted.Add(ach);
				}
				else
				{
					AchievementProgressInfo api = new AchievementProgressInfo();
					api.ach = ach;
					api.progress = prog;
					inprogress.Add(api);
				}
			}
		}
		
		int toPlaceY = 0;
		
		for(i=0; i<completed.Count; i++)
		{
			AchievementInfo ach = completed[i];
			bool isnew = pAM.isAchievementNew(ach.name);
			// With completedTop unchecked only new completed rows go on top here; the older ones
			// are placed last by the fourth pass.
			if(isnew || completedTop.isChecked)
			{
				if(display(ach.category))
				{
					GameObject achObj = NGUITools.AddChild(DragPanel.gameObject,AchievementItemRenderer);
					achObj.transform.localPosition = new Vector3(xval, 133 - toPlaceY * 80, -1.5f);
					AchievementRendererController rc = achObj.GetComponent<AchievementRendererController>();
					rc.isNew(isnew);
					rc.setAchievementInfo(ach, true);
					
					// Only completed rows that pass the category filter are counted, so the label
					// reflects the selected category.
					++achieveCount;
					++toPlaceY;
				}
			}
		}
		
		sortProgressList(inprogress);
		for(i=0; i<inprogress.Count; i++)
		{
			AchievementProgressInfo apx = inprogress[i];
			if(display(apx.ach.category))
			{
				GameObject achObj = NGUITools.AddChild(DragPanel.gameObject,AchievementItemRenderer);
				achObj.transform.localPosition = new Vector3(xval, 133 - toPlaceY * 80, -1.5f);
				AchievementRendererController rc = achObj.GetComponent<AchievementRendererController>();
				rc.setAchievementProgressInfo(apx);
				
				++toPlaceY;
			}
		}
		
		for(i=0; i<uncompleted.Count; i++)
		{
			AchievementInfo ach = uncompleted[i];
			if(display(ach.category))
			{
				GameObject achObj = NGUITools.AddChild(DragPanel.gameObject,AchievementItemRenderer);
				achObj.transform.localPosition = new Vector3(xval, 133 - toPlaceY * 80, -1.5f);
				AchievementRendererController rc = achObj.GetComponent<AchievementRendererController>();
				rc.setAchievementInfo(ach, false);
				
				++toPlaceY;
			}
		}
		
		// With completedTop checked every completed row was already placed in the first pass, so
		// skipping this pass prevents duplicates.
		if(!completedTop.isChecked)
		{
			for(i=0; i<completed.Count; i++)
			{
				AchievementInfo ach = completed[i];
				bool isnew = pAM.isAchievementNew(ach.name);
				if(!isnew)
				{
					if(display(ach.category))
					{
						GameObject achObj = NGUITools.AddChild(DragPanel.gameObject,AchievementItemRenderer);
						achObj.transform.localPosition = new Vector3(xval, 133 - toPlaceY * 80, -1.5f);
						AchievementRendererController rc = achObj.GetComponent<AchievementRendererController>();
						rc.isNew(isnew);
						rc.setAchievementInfo(ach, true);
						
						++achieveCount;
						++toPlaceY;
					}
				}
			}
		}
		// Runs only after every isAchievementNew check in this call has been made.
		pAM.updateLastAchievementView();
		// The denominator is the "Over-Achiever" achievement's amount plus one; an amount of 49
		// with 12 rows shown gives "12/50".
		AchieveCountLabel.text = achieveCount.ToString() + "/" + (getGameData().achievementManager.getByName("Over-Achiever").amount + 1);
		// Reset again now that rows exist; the earlier call ran on an emptied panel.
		DragPanel.ResetPosition();
	}
	
	void orderToggleChanged()
	{
		// Stored on PlayerInfo so Start restores the same ordering next time.
		getPlayerData().completedAchievesTop = completedTop.isChecked;
		showAchievements();
	}
	
	/// <summary>
	/// Insertion sort, descending by progress[0] / progress[1]; the list only holds totals of at
	/// least 2, so the division is safe. Equal ratios stop the inner loop, keeping their original
	/// order; ratios 0.2, 0.5, 0.5 become 0.5, 0.5, 0.2.
	/// </summary>
	void sortProgressList(System.Collections.Generic.List<AchievementProgressInfo> inprogress)
	{
		if(inprogress == null || inprogress.Count < 2)
			return;
	
		for(int i = 1; i < inprogress.Count; i++)
		{
			AchievementProgressInfo key = inprogress[i];
			float val = (float)key.progress[0] / key.progress[1];
			for(int j = i - 1; j >= 0; j--)
			{
				AchievementProgressInfo test = inprogress[j];
				float itval = (float)test.progress[0] / test.progress[1];
		        if(val > itval)
				{
		            // The key is swapped down one slot per step rather than shifted and written
		            // once at the end.
		            inprogress[j + 1] = test;
		            inprogress[j] = key;
		        }
				else
					break;
			}
		}
	}
	
	void categoryClicked(GameObject cb)
	{
		if(cb != null)
		{
			// The category is the clicked checkbox's name without "Checkbox_". Clicking the
			// selected category again returns to "All"; clicking "All" keeps "All".
			string newCat = cb.name.Replace("Checkbox_",string.Empty);
			if(newCat == currentCategory && newCat != "All")
				currentCategory = "All";
			else if(newCat != currentCategory)
				currentCategory = newCat;
		}
		
		for(int i = 0; i < categories.Length; ++i)
		{
			UICheckbox chex = categories[i];
			string catname = chex.gameObject.name.Replace("Checkbox_",string.Empty);
			// Acts as a radio group: only the checkbox whose name matches currentCategory stays
			// checked.
			chex.isChecked = catname == currentCategory;
		}
		showAchievements();
	}
	
	bool display(string category)
	{
		if(currentCategory == "All")
			return true;
		// Case-insensitive, so "Troop" and "troop" match; "All" matches every category.
		return currentCategory.ToLower() == category.ToLower();
	}
}

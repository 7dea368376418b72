using System;
using System.Collections.Generic;
using UnityEngine;

public class ResolutionOptions : TOEMonoBehavior
{
    public UIPopupList popupList;
    
    // Our min resolution height we are able to display.
    public int minHeight = 768;
    // Our min resolution width we are able to display.
    public int minWidth = 1024;

    void Awake()
    {
        if (popupList == null)
        {
            popupList = gameObject.GetComponentInChildren<UIPopupList>();
            if (popupList == null)
            {
                Debug.Log("Could not find a UIPopupList component in children.", gameObject);
                return;
            }
        }

        // UpdatePopupListItems never clears the list, so later calls only add sizes that are
        // missing.
        popupList.items.Clear();
        UpdatePopupListItems();
        popupList.ignoreBGPadding = true;
    }

    public void UpdatePopupListItems() {
        Resolution biggestResolution = Screen.resolutions[Screen.resolutions.Length-1];
        // Create a list of resolutions with resoltions we are capable of displaying.
        List<Resolution> displayableResolutions = new List<Resolution>(Screen.resolutions);
        // The ratio test is exact float equality. 1024x768 matches 4:3, but 1366x768 gives about
        // 1.779 and is dropped.
        displayableResolutions.RemoveAll(delegate (Resolution obj) {
            // Remove based on our min height/width.
            if (obj.height < minHeight || obj.width < minWidth) {
                return true;
            }
            // Remove resolutions that aren't our ratios.
            float fourThreeRatio = (float)4/3;
            float sixteenNineRatio = (float)16/9;
            float resolutionRatio = (float)obj.width / obj.height;
            if (resolutionRatio != fourThreeRatio && resolutionRatio != sixteenNineRatio) {
                return true;
            }
            return false;
        });
        for (int i = 0; i < displayableResolutions.Count; i++) {
            Resolution resInSet = displayableResolutions[i];
                                    
            string resolutionText = resInSet.width + "x" + resInSet.height;
            // The same size can appear more than once in Screen.resolutions, so text duplicates
            // are skipped.
            if (!popupList.items.Contains(resolutionText)) {
                popupList.items.Add(resolutionText);
            }
        }

        // set the selection
        string curresolution = Screen.width + "x" + Screen.height;
        // If the current size is not listed, the last entry is chosen. This needs at least one
        // displayable resolution.
        if (!popupList.items.Contains(curresolution))
            popupList.selection = popupList.items[popupList.items.Count-1];
        else
            popupList.selection = curresolution;
    }
}

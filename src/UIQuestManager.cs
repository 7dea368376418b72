/*
 * Shows the current battle quest in a HUD panel that slides down into view when a quest is set and
 * back up after the quest ends. setData fills the labels and opens the panel, and questOver swaps
 * the icon and starts a close countdown. Update runs that countdown only while the game is not
 * paused. A timer bar is clipped to show the time left.
 */
using System.Collections;
using UnityEngine;

public class UIQuestManager : TOEMonoBehavior
{
    private static int HUDStart = 80;
    private static float CLIPX = 21.8f;

    public UIPanel QuestPanel;
    public UILabel QuestDescription;
    public UILabel QuestName;
    public UIPanel QuestTimerPanel;
    public UISprite QuestSprite;

    /// <summary>
    /// Seconds until the panel slides away; any negative value means no close is pending.
    /// </summary>
    public float waitToClose = -1f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isGamePaused)
        {
            return;
        }

        //close after some time!
        if (waitToClose >= 0f)
        {
            waitToClose -= Time.deltaTime;
            if (waitToClose <= 0f)
            {
                closePanel();
            }
        }
    }

    public void updatePctTimeRemaining(float timePct)
    {
        if (timePct < 0f)
        {
            return;
        }
        // Example: with a clip width of 200 and 25% of the time left, 200 - 50 - 21.8 gives 128.2,
        // and the clip is offset to x = -128.2; a negative fraction leaves the bar unchanged.
        float clipRange = QuestTimerPanel.clipRange.z - (QuestTimerPanel.clipRange.z * timePct) - CLIPX;
        Vector4 widthAdjust = QuestTimerPanel.clipRange;
        QuestTimerPanel.clipRange = new Vector4(-clipRange, widthAdjust.y, widthAdjust.z, widthAdjust.w);
    }

    public void setData(BattleQuestInfo currentQuest)
    {
        if (currentQuest != null)
        {
            QuestDescription.text = currentQuest.description;
            QuestName.text = currentQuest.name;
            openPanel();
        }
        else
        {
            QuestDescription.text = string.Empty;
            QuestName.text = string.Empty;
        }
    }

    public void questOver( bool success, string resourceGain = "", int gainAmnt = 0 )
    {
        if (success)
        {
            string spriteName = "QuestIcon_Complete";
            // A named resource gets its own icon, ResourceIconBasic followed by that name, in
            // place of the generic complete icon.
            if(resourceGain != string.Empty) {
                spriteName = "ResourceIconBasic" + resourceGain;
            }

            QuestSprite.spriteName = spriteName;
            waitToClose = 3f;
            QuestDescription.text = ("+" + gainAmnt.ToString() + " " + resourceGain);
        }
        else
        {
            QuestSprite.spriteName = "QuestIcon_Fail";
            waitToClose = 1.5f;
        }
    }

    private IEnumerator moveToPosition(Vector3 newPos)
    {
        // A pause at the start delays the slide by only one frame; a pause during the slide does
        // not stop it.
        if (isGamePaused)
        {
            yield return null;
        }

        float elapsedTime = 0.0f;
        float timeTotal = 0.5f;
        Vector3 startingPos = QuestPanel.transform.localPosition;

        while (elapsedTime < timeTotal)
        {
            QuestPanel.transform.localPosition = Vector3.Lerp(startingPos, newPos, (elapsedTime / timeTotal));
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Snaps to the target, because the last loop step stops short of the full interpolation
        // value of 1.
        QuestPanel.transform.localPosition = newPos;
    }

    private void closePanel()
    {
        StartCoroutine(moveToPosition(new Vector3(0f, HUDStart, 0f)));
    }

    private void openPanel()
    {
        // A new quest cancels the last one's pending close and its slide.
        waitToClose = -1f;
        StopAllCoroutines();
        StartCoroutine(moveToPosition(new Vector3(0f, 0f, 0f)));
        QuestSprite.spriteName = "QuestIcon_Quest";
    }

}

/*
 * Steps a player through a tutorial panel one section at a time with Next and Back buttons. Start
 * gathers the panel's children named Content1, Content2 and so on, shows the first, takes the
 * modal and pauses a battle. The button handlers move an index, and showContentSection then shows
 * only the section at that index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : TOEMonoBehavior {

    public UIImageButton NextButton;
    public UIImageButton BackButton;
    public UIImageButton CloseButton;

    public UIPanel PanelContainer;

    public List<GameObject> ContentSections;


    private int ndx;

    // Use this for initialization
    void Start () {

        // Collection stops at the first missing number: with Content1, Content2 and Content4
        // present, only two sections are kept.
        ContentSections = new List<GameObject>();
        int i = 1;
        bool more = true;
        while(more)
        {
            Transform sectionObj = PanelContainer.transform.Find("Content" + i);
            if (sectionObj != null)
            {
                ContentSections.Add(sectionObj.gameObject);
                if (i == 1)
                {
                    sectionObj.gameObject.SetActive(true);
                }
                else
                {
                    sectionObj.gameObject.SetActive(false);
                }

            }
            else
            {
                more = false;
            }
            i++;
        }

        // With fewer than two sections there is nowhere to step, so both arrows are hidden.
        if (ContentSections.Count < 2)
        {
            NextButton.gameObject.SetActive(false);
            BackButton.gameObject.SetActive(false);
        }

        BackButton.isEnabled = false;
        ndx = 0;

        // Inside a TutorialPopup the popup holds the modal; opening another would close the popup.
        if (!(currentModal is TutorialPopupController))
        {
            openModal(this.gameObject);
        }

        Debug.Log(Application.loadedLevelName);

        if (Application.loadedLevelName == Strings.SCENE_BATTLE)
        {
            isGamePaused = true;
            BattleFieldLogic battleScript = BattleFieldLogic.instance;
            if (battleScript != null)
            {
                battleScript.PauseGame(true);
            }
        }

    }

    // Update is called once per frame
    void Update () {

    }

    void OnNextButton() {
        BackButton.isEnabled = true;
        ndx++;
        // The index is clamped to the last section; with three sections, a second press reaches
        // index 2 and disables Next.
        if (ndx >= ContentSections.Count - 1)
        {
            ndx = ContentSections.Count - 1;
            NextButton.isEnabled = false;
        }
        showContentSection();
    }

    void OnBackButton() {
        NextButton.isEnabled = true;
        ndx--;
        // Mirrors OnNextButton: index 0 is the floor and reaching it disables Back.
        if (ndx <= 0)
        {
            ndx = 0;
            BackButton.isEnabled = false;
        }
        showContentSection();
    }

    void OnCloseButton() {

        closeModal();
        // Only a battle scene was paused in Start, so only a battle scene is resumed here.
        if (Application.loadedLevelName == Strings.SCENE_BATTLE)
        {
            BattleFieldLogic battleScript = BattleFieldLogic.instance;
            if (battleScript != null)
            {
                battleScript.PauseGame(false);
            }
            isGamePaused = false;
        }
    }

    void showContentSection() {
        for (int i = 0; i < ContentSections.Count; i++)
        {
            if (i != ndx)
            {
                ContentSections[i].SetActive(false);
            }
            else
            {
                ContentSections[i].SetActive(true);
            }
        }
    }

}

/*
 * Shows a titled tutorial popup whose body is loaded from a prefab named after the tutorial. It
 * takes the modal and sets the pause flag on start. On close it clears the flag and reports the
 * tutorial name to a _GameLogic object, if one exists, which need not handle the message.
 */
using System;
using UnityEngine;

public class TutorialPopupController : TOEMonoBehavior {

    public UILabel TutorialTitle;
    public GameObject TutorialContainer;

    private string tutName;

    public string getTutName()
    {
        return tutName;
    }

    void Start () {

        openModal(this.gameObject);
        isGamePaused = true;

    }

    void OnCloseButton() {

        isGamePaused = false;
        GameObject battleLogic = GameObject.Find("_GameLogic");
        if (battleLogic)
        {
            battleLogic.SendMessage("TutorialClosed", tutName, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Update is called once per frame
    void Update () {

    }

    public void setTutorial(String tutorialName, String title)
    {
        tutName = tutorialName;
        TutorialTitle.text = title;

        string tutPath = "Prefabs/Tutorial/Tut_Panel_" + tutorialName;
        GameObject tutObj = Resources.Load(tutPath) as GameObject;
        if (tutObj != null)
        {
            NGUITools.AddChild(TutorialContainer, tutObj);
        }
    }

}

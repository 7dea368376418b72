/*
 * Runs the pause menu and its popups for whichever scene it is placed in. Start registers the
 * shared instance, shows the menu inline on the main scene and shows any tutorial owed for the
 * scene. Update turns the Escape key into opening, cancelling or closing the current modal. The
 * menu is found again each time by its child name "SystemMenu", so opening it twice does nothing
 * and Escape can tell whether it is up. Button presses come back through OnButtonClick, which
 * loads scenes, opens popups, or sends Quit and Surrender through a confirmation whose callback
 * finishes the action; closeModal here also unpauses.
 */
using UnityEngine;

// This class contains functionality for Start Battle and Battle Menus
// That are brought in from each scene.
public class SystemMenuController : TOEMonoBehavior
{
    public GameObject SystemMenuRef;
    public GameObject MenuButtonRef;
    public GameObject ProfilePopup;
    public GameObject OptionsPopup;
    public GameObject SimplePopup;
    public GameObject ConfirmationPopup;
    public GameObject CheatsPopup;

    public GameObject modalPlane;

    /// <summary>
    /// Set in Start and read through the instance property, which returns null until some instance
    /// has started.
    /// </summary>
    private static SystemMenuController _instance;

    private string[] generalLabels = new string[] { Strings.MENU_OPTIONS
                                     , Strings.MENU_PROFILE
                                     , Strings.MENU_QUIT };
    private string[] battleLabels = new string[] { Strings.MENU_RESUME
                                     , Strings.MENU_SURRENDER
                                     , Strings.MENU_MAIN_MENU };
    private string mainMenuLabel = Strings.MENU_PLAY;
    private string[] miscLabels = new string[] { Strings.MENU_RESUME
                                     , Strings.MENU_MAIN_MENU };

    // Used to make sure the escape key is not handled
    // in multiple game objects per frame
    private int escapeFrameCD = 0;
    /// <summary>
    /// When Escape is released on frame N the countdown is set to 2, frames N+1 and N+2 only count
    /// down, and keys are read again on frame N+3.
    /// </summary>
    private readonly int ESCAPE_FRAME_CD = 2;

    private void Start()
    {
        _instance = this;
        // The main scene shows its menu from the start, without a modal.
        if (Application.loadedLevelName == Strings.SCENE_MAIN)
        {
            // Passing true skips openModal, so the main scene's menu stays up as a plain panel
            // rather than a modal that Escape or closeModal would remove.
            openSystemMenu(true);
            // Relies on the child name set in openSystemMenu; it moves the button panel and hides
            // its background for this inline layout.
            fixupMainScene(this.transform.Find("SystemMenu"));
        }
        tutorialCheck();
    }

    private void Update()
    {

        // Check to open the menu
        string level = Application.loadedLevelName;

        // If we are still counting down our escape key frame cooldown
        // we don't want to continue to do anything else.
        // Not a frame rate dependent utilization of "continue"
        if (escapeFrameCD > 0)
        {
            escapeFrameCD--;
            return;
        }

        // if key pressed
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            escapeFrameCD = ESCAPE_FRAME_CD;

            // disable the menu button on the Online and City scenes
            if (level == Strings.SCENE_MAIN || level == Strings.SCENE_CREDITS
                || level == Strings.SCENE_CITY_CREATE || level == Strings.SCENE_CITY_MANAGE)
            {
                // On these scenes Escape never opens the menu; it only closes a popup that is
                // already up.
                if (currentModal != null)
                {
                    closeModal();
                }
            }
            else
            {
                // is the system menu already open?
                Transform t = this.transform.Find("SystemMenu");
                // With no menu child, the menu opens and the game pauses if nothing is showing;
                // otherwise Escape backs out of the current popup.
                if (t == null)
                {
                    // if not open the menu and pause the game
                    if (currentModal == null)
                    {
                        openSystemMenu();
                        PauseGame(true);
                    }
                    else if (currentModal is OptionsPopupController)
                    {
                        // The options popup is asked to cancel its changes instead of being closed
                        // here, so it deals with its unsaved settings itself.
                        OptionsPopupController opc = currentModal as OptionsPopupController;
                        opc.cancelChanges();
                    }
                    else
                    {
                        closeModal();
                    }
                }
                else
                {
                    // The menu itself is the modal here, so this removes it and resumes the game.
                    closeModal();
                }
            }
        }
    }

    private void PauseGame(bool pause) {

        // Only a change of state is passed on, so repeated pause or unpause calls reach the battle
        // once per change.
        if (isGamePaused != pause)
        {
            isGamePaused = pause;

            BattleFieldLogic battleScript = BattleFieldLogic.instance;
            // When no BattleFieldLogic instance exists, only the flag changes.
            if (battleScript != null)
            {
                battleScript.PauseGame(pause);
            }
        }
    }

    public override void closeModal()
    {
        // Unpausing first means every path that closes a modal, including showConfirm and the
        // Escape handling, also resumes a paused battle.
        PauseGame(false);
        base.closeModal();
    }

    // Used to get the instance of itself
    public static SystemMenuController instance
    {
        get
        {
            return _instance;
        }
    }

    // opens the system menu
    public void openSystemMenu( bool nomodalopen = false )
    {
        // is it already open?
        Transform currentMenu = this.transform.Find("SystemMenu");
        // Prevents a second copy; Update and showButtons find the menu by this child name.
        if (currentMenu != null)
        {
            return;
        }

        // open the menu
        GameObject sysMenu = Instantiate(SystemMenuRef) as GameObject;
        sysMenu.transform.parent = this.transform;
        sysMenu.name = "SystemMenu";
        sysMenu.transform.localScale = new Vector3(1f, 1f, 1f);
        sysMenu.transform.position = new Vector3(0f, 0f, -500f);
        sysMenu.transform.localPosition = new Vector3(0f, 0f, -400f);

        // The name must already be set, since showButtons looks the menu up by name rather than
        // using its argument.
        showButtons(sysMenu);

        if(!nomodalopen){
          openModal(sysMenu);
        }
    }

    public ConfirmationPopupController showConfirm( string title, string msg )
    {
        // Closing first unpauses the game, so a caller that wants the dialog to pause must pause
        // again afterwards, as confirmAction does.
        closeModal();

        GameObject confirm = NGUITools.AddChild(gameObject, ConfirmationPopup);
        ConfirmationPopupController conf_script = confirm.GetComponent<ConfirmationPopupController>();
        conf_script.Title.text = title;
        conf_script.Message.text = msg;

        openModal(confirm);

        // Returned so the caller can attach a callback that receives the number of the pressed
        // button.
        return conf_script;
    }

    // Displays the correct buttons depending on the battle level.
    private void showButtons(GameObject menu)
    {
        string level = Application.loadedLevelName;
        SystemMenu systemMenu = this.transform.Find("SystemMenu").GetComponent<SystemMenu>();
        systemMenu.buttonClickHandler = new ButtonUI.BUTTON_PRESS_HANDLER( OnButtonClick );

        if (level == Strings.SCENE_BATTLE)
        {
            BattleFieldLogic battleScript = GameObject.Find("_GameLogic").GetComponent<BattleFieldLogic>();
            // A battle with no battleLevel gets no Main Menu button: the third label is blanked
            // while the buttons are added and restored afterwards, keeping the shared array intact
            // for the next opening.
            if (battleScript.battleLevel == null)
            {
                battleLabels[2] = null;
            }
            systemMenu.addButtons( battleLabels, MenuButtonRef );
            if (battleLabels[2] == null)
            {
                battleLabels[2] = Strings.MENU_MAIN_MENU;
            }
        }
        else  if (level == Strings.SCENE_MAIN)
        {
            systemMenu.addButton( mainMenuLabel, MenuButtonRef );
        }
        else
        {
            systemMenu.addButtons( miscLabels, MenuButtonRef );
        }
        // General buttons always follow the scene buttons; for example, a battle with a level
        // shows Resume, Surrender, Main Menu, Options, Profile, Quit.
        systemMenu.addButtons( generalLabels, MenuButtonRef );
    }


    // Manages the button clicks of the SystemMenu
    public void OnButtonClick(ButtonUI buttonScript)
    {
        string val = buttonScript.val;
        // Quit and Surrender only open a confirmation; the action itself happens in the
        // confirmation's callback.
        if (val == Strings.MENU_QUIT)
        {
            confirmAction(val);
        }
        else if (val == Strings.MENU_PLAY)
        {
            closeModal();
            string cityName = getPlayerData().cityName;
            // A player with no city name yet, null or empty, is sent to city creation instead of
            // the city.
            if (cityName == null || cityName.Length == 0)
            {
                getGM().LoadLevel(Strings.SCENE_CITY_CREATE);
            }
            else
            {
                getGM().LoadLevel(Strings.SCENE_CITY);
            }
        }
        else if (val == Strings.MENU_MAIN_MENU)
        {
            closeModal();
            getGM().LoadLevel(Strings.SCENE_MAIN);
        }
        else if (val == Strings.MENU_RESUME)
        {
            closeModal();
        }
        else if (val == Strings.MENU_SURRENDER)
        {
            confirmAction( val );
        }
        else if (val == Strings.MENU_RESTART)
        {
            closeModal();

            // restarts the current level
            GameObject.Find("_GameLogic").GetComponent<BattleFieldLogic>().restartLevel();
        }

        else if( val == Strings.SCENE_CREDITS)
        {
            closeModal();
            getGM().LoadLevel(Strings.SCENE_CREDITS);
        }
        else if (val == "ManageCity")
        {
            closeModal();
            getGM().LoadLevel(Strings.SCENE_CITY_MANAGE);
        }
        else if( val == "MoreGames")
        {
            // If the prefab cannot be loaded nothing happens and the current modal stays open.
            GameObject popup_obj = Resources.Load("Prefabs/MoreGamesPop") as GameObject;
            if( popup_obj != null) {
                GameObject popup = NGUITools.AddChild(this.gameObject, popup_obj);
                openModal( popup );
            }
        }
        else if (val == "Fight")
        {
            closeModal();
            getGM().LoadLevel(Strings.SCENE_BATTLE);
        }

        else if( val == Strings.MENU_PROFILE)
        {
            // openProfile closes the menu, which unpauses, so the game is paused again here.
            openProfile();
            PauseGame(true);
        }
        else if (val == Strings.MENU_OPTIONS)
        {
            // Options and Cheats both replace the menu with their popup; if the popup reference is
            // unassigned, the menu just closes.
            closeModal();
            if (OptionsPopup)
            {
                openOptions();
            }
        }
        else if (val == "Cheats")
        {
            closeModal();
            if (CheatsPopup)
            {
                GameObject go = NGUITools.AddChild(this.gameObject, CheatsPopup);
                go.transform.localPosition = new Vector3(0f, 0f, -5f);
                openModal(go);
                PauseGame(true);
            }
        }
    }

    public void openOptions()
    {
        // Unlike openProfile, this does not close the current modal itself; it places the popup
        // slightly in front at local z -5, makes it the modal and pauses.
        GameObject go = NGUITools.AddChild(this.gameObject, OptionsPopup);
        go.transform.localPosition = new Vector3(0f, 0f, -5f);;
        openModal(go);
        PauseGame(true);
    }

    public void openProfile()
    {
        // Closing first unpauses; if ProfilePopup is unassigned, no popup is left open.
        closeModal();
        if (ProfilePopup)
        {
            GameObject go = NGUITools.AddChild(this.gameObject, ProfilePopup);
            go.transform.localPosition = new Vector3(0f, 0f, -5f);
            openModal(go);
        }
    }
    private void fixupMainScene( Transform sysMenu )
    {
        if (sysMenu)
        {
            Transform t = sysMenu.Find("ButtonPanel");
            // Places the buttons for the main scene's inline menu, which is shown without its
            // usual background.
            t.localPosition = new Vector3(381f, -58f, -10f);

            Transform background = t.transform.Find("MenuBackground");
            if (background)
            {
                background.gameObject.SetActive(false);
            }
        }
    }
    private void confirmAction(string action)
    {
        ConfirmationPopupController conf_script = null;

            if (action == Strings.MENU_QUIT)
            {
                conf_script = showConfirm("Quit", "Are you sure you want to quit?");
                conf_script.callback = this.quitConfirmationButtonClicked;
            }
            else if (action == Strings.MENU_SURRENDER)
            {
                conf_script = showConfirm( "Surrender", "Are you sure you want to surrender?" );
                conf_script.callback = this.surrenderConfirmationButtonClicked;
            }
        // Pauses after showConfirm, whose closeModal call has just unpaused the game, so the
        // dialog stays over a paused battle.
        PauseGame(true);
    }
    // Quit Confirmation popup button clicked
    private void quitConfirmationButtonClicked(int buttonNum)
    {
        // Button 0 confirms; any other button just closes the dialog and resumes.
        if (buttonNum == 0)
        {
            CheckLeaveBattleInfinityTower();//Check if in Infinity Tower.
            quitGame();
        }
        else{
            closeModal();
        }

    }
    // Surrender confirmation popup button clicked
    private void surrenderConfirmationButtonClicked(int buttonNum)
    {
        // The dialog closes on either answer, so the battle is unpaused before any scene change.
        closeModal();
        if (buttonNum == 0)
        {
            CheckLeaveBattleInfinityTower();//Check if in Infinity Tower.

            getGM().LoadLevel(Strings.SCENE_CONQUEST);
        }
    }

    public void tutorialCheck(string inkey = null)
    {
        string level = Application.loadedLevelName;

        PlayerInfo pi = getPlayerData();
        if (pi != null)
        {
            // Element 1 is passed as the tutorial name and element 0 as the title, so the array
            // needs at least two entries.
            string[] tutorial = pi.getSceneTutorial(level);
            if (tutorial != null)
            {
                GameObject tut_pop_obj = Resources.Load("Prefabs/Tutorial/TutorialPopup") as GameObject;
                if (tut_pop_obj != null)
                {
                    GameObject tut_pop_go = NGUITools.AddChild(this.gameObject, tut_pop_obj);
                    TutorialPopupController tutPop_script = tut_pop_go.GetComponent<TutorialPopupController>();
                    if (tutPop_script)
                    {
                        tutPop_script.setTutorial(tutorial[1], tutorial[0]);
                        // Player data is saved only after the popup has been filled in.
                        getGM().savePlayerData();
                    }
                }
            }
        }
    }

    // releases infinity tower token while leaving
    private void CheckLeaveBattleInfinityTower() {

        PlayerInfo pi = getPlayerData();
        // The token is released only when the player holds tower data and the running battle is an
        // Infinity Tower battle.
        if (pi.infinityTowerData != null && BattleFieldLogic.instance != null
            && BattleFieldLogic.instance.isInfinityTower)
        {
            pi.infinityTowerOver(false);
        }
    }

    // Actually quits the game.
    private void quitGame()
    {
        Debug.Log("Quitting ToE2");
        Application.Quit();
    }
}

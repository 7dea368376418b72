/// <summary>
/// Builds the battle bar: six gear buttons, six spell buttons and two troop buttons, all sending
/// clicks to battleButtonPressed. In the battle scene each button gets its battle script, and those
/// with an equipped item are listed in FilledButtons. Update then turns key releases of their
/// bindings, plus the number-row or keypad twin, into clicks. Static helpers reach the last started
/// instance to refresh views, rebind keys or toggle drag-and-drop, which is switched off in the
/// conquest scene. Start must have run before any static call, because instance is set there.
/// </summary>
public class BattleBarController : TOEMonoBehavior {
    private static BattleBarController instance;
    public UnityEngine.GameObject GearButton;
    public UnityEngine.GameObject TroopButton;
    public UnityEngine.GameObject SpellButton;
    public UIPanel GearButtonsPanel;
    public UIPanel SpellButtonsPanel;
    public UIPanel TroopsButtonsPanel;

    // Use this for initialization
    private void Start() {
        instance = this;
        FilledButtons = new System.Collections.Generic.List<SpellTroopGearButtonController>();
        setupBattleButtons();
        if(UnityEngine.Application.loadedLevelName == Strings.SCENE_CONQUEST)
            setGearUp(false);
    }

    // Update is called once per frame
    private void Update() {
        // Keyboard handling runs only in the battle scene; Escape-bound buttons are skipped.
        if(null != FilledButtons && FilledButtons.Count > 0 && UnityEngine.Application.loadedLevelName == Strings.SCENE_BATTLE) {
            for(int i = 0; i < FilledButtons.Count; i++) {
                SpellTroopGearButtonController go = FilledButtons[i];
                if(go.binding == UnityEngine.KeyCode.Escape)
                    continue;
                UnityEngine.KeyCode[] allKeys = alternateKeys(go.binding);
                for(int j = 0; j < allKeys.Length; j++) {
                    // GetKeyUp fires once per release, so releasing both twins in the same frame
                    // clicks twice.
                    if(UnityEngine.Input.GetKeyUp(allKeys[j])) {
                        go.gameObject.SendMessage("OnClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs each number-row key with its keypad key, e.g. Alpha3 with Keypad3. A binding named
    /// Keypad or Alpha with no counterpart (KeypadEnter) keeps its own key alone.
    /// </summary>
    private UnityEngine.KeyCode[] alternateKeys(UnityEngine.KeyCode key) {
        System.Collections.Generic.List<UnityEngine.KeyCode> retVal = new System.Collections.Generic.List<UnityEngine.KeyCode>(new UnityEngine.KeyCode[] { key });
        string strKey = key.ToString();
        string suffix = string.Empty;
        UnityEngine.KeyCode twin;
        if(strKey.Contains("Alpha")) {
            suffix = strKey.Replace("Alpha",string.Empty);
            if(System.Enum.TryParse("Keypad" + suffix, out twin))
                retVal.Add(twin);
        } else if(strKey.Contains("Keypad")) {
            suffix = strKey.Replace("Keypad",string.Empty);
            if(System.Enum.TryParse("Alpha" + suffix, out twin))
                retVal.Add(twin);
        }
        return retVal.ToArray();
    }

    private void setupBattleButtons() {
        bool isBattle = (UnityEngine.Application.loadedLevelName == Strings.SCENE_BATTLE);
        // Slot i sits at x = i * 58, so slot 5 is at 290; troop slots use 86 instead.
        for(int i = 0; i < 6; i++) {
            UnityEngine.GameObject obj = NGUITools.AddChild(GearButtonsPanel.gameObject, GearButton);
            obj.transform.localPosition = new UnityEngine.Vector3(i * 58, 0, 0);
            UIButtonMessage bScript = obj.GetComponent<UIButtonMessage>();
            bScript.target = gameObject;
            bScript.functionName = "battleButtonPressed";
            SpellTroopGearButtonController cScript = obj.GetComponent<SpellTroopGearButtonController>();
            cScript.slotType = SLOT_TYPE.GEAR;
            cScript.slotNumber = i;
            cScript.updateView();

            if(isBattle) {
                cScript.AddBattleScript();
                // FilledButtons is built only here in Start, so a slot equipped later gets no
                // keyboard handling.
                if(null != cScript.equippedItem)
                    FilledButtons.Add(cScript);
            }
            obj = NGUITools.AddChild(SpellButtonsPanel.gameObject,SpellButton);
            obj.transform.localPosition = new UnityEngine.Vector3(i * 58, 0, 0);
            bScript = obj.GetComponent<UIButtonMessage>();
            bScript.target = gameObject;
            bScript.functionName = "battleButtonPressed";
            char[] keys = new char[] { 'Q', 'W', 'E', 'R', 'T', 'Y' };
            cScript = obj.GetComponent<SpellTroopGearButtonController>();
            cScript.slotType = SLOT_TYPE.SPELL;
            cScript.slotNumber = i;
            cScript.updateView();

            if(isBattle) {
                cScript.AddBattleScript();
                if(null != cScript.equippedItem)
                    FilledButtons.Add(cScript);
            }
        }

        for(int i = 0; i < 2; i++) {
            UnityEngine.GameObject obj = NGUITools.AddChild(TroopsButtonsPanel.gameObject, TroopButton);
            obj.transform.localPosition = new UnityEngine.Vector3(i * 86, 0, 0);
            UIButtonMessage bScript = obj.GetComponent<UIButtonMessage>();
            bScript.target = gameObject;
            bScript.functionName = "battleButtonPressed";
            SpellTroopGearButtonController cScript = obj.GetComponent<SpellTroopGearButtonController>();
            cScript.slotType = SLOT_TYPE.TROOP;
            cScript.slotNumber = i;
            cScript.updateView();

            if(isBattle) {
                cScript.AddBattleScript();
                if(null != cScript.equippedItem)
                    FilledButtons.Add(cScript);
            }
        }
    }

    public void battleButtonPressed(UnityEngine.GameObject button) {
        if(UnityEngine.Application.loadedLevelName == Strings.SCENE_BATTLE) {
            SpellTroopGearButtonController scr = button.GetComponent<SpellTroopGearButtonController>();
            SLOT_TYPE slotType = scr.slotType;
            int slotNum = scr.slotNumber;

            // Reads the inventory at press time rather than the button's cached item, so a slot
            // emptied since setup only logs.
            EquippedItem equippedItem = getPlayerData().inventory.getEquippedItem(slotNum, slotType);
            if(null != equippedItem) {
                if(null != scr.battleScript)
                    scr.battleScript.Execute();
            } else {
                UnityEngine.Debug.Log("Equipped Item is null",gameObject);
            }
        }
    }

    public static void updateButtonView(SLOT_TYPE slotType)
    {
        SpellTroopGearButtonController[] buttonScripts = null;
        if(slotType == SLOT_TYPE.GEAR)
        {
            // An unlisted slot type leaves buttonScripts null and nothing is refreshed.
            buttonScripts = instance.GearButtonsPanel.GetComponentsInChildren<SpellTroopGearButtonController>();
        }
        else if(slotType == SLOT_TYPE.SPELL)
        {
            buttonScripts = instance.SpellButtonsPanel.GetComponentsInChildren<SpellTroopGearButtonController>();
        }
        else if(slotType == SLOT_TYPE.TROOP)
        {
            buttonScripts = instance.TroopsButtonsPanel.GetComponentsInChildren<SpellTroopGearButtonController>();
        }
        if(null != buttonScripts){
            for(int i = 0; i < buttonScripts.Length; i++){
                buttonScripts[i].updateView();
            }
        }
    }

    public static void updateBindings(SLOT_TYPE slotType)
    {
        SpellTroopGearButtonController[] buttonScripts = null;
        if(slotType == SLOT_TYPE.GEAR)
        {
            buttonScripts = instance.GearButtonsPanel.GetComponentsInChildren<SpellTroopGearButtonController>();
        }
        else if(slotType == SLOT_TYPE.SPELL)
        {
            buttonScripts = instance.SpellButtonsPanel.GetComponentsInChildren<SpellTroopGearButtonController>();
        }
        else if(slotType == SLOT_TYPE.TROOP)
        {
            buttonScripts = instance.TroopsButtonsPanel.GetComponentsInChildren<SpellTroopGearButtonController>();
        }
        if(null != buttonScripts){
            for(int i = 0; i < buttonScripts.Length; i++){
                buttonScripts[i].UpdateBinding();
                buttonScripts[i].UpdateBindingLabel();
            }
        }
    }

    public static void setGearUp(bool isGearUp) {
        SpellTroopGearButtonController[] buttonScripts = null;
        buttonScripts = instance.gameObject.GetComponentsInChildren<SpellTroopGearButtonController>();
        if(null != buttonScripts) {
            for(int i = 0; i < buttonScripts.Length; i++) {
                SpellTroopGearButtonController go = buttonScripts[i];
                // Every button under the bar must carry UIDragObject, DropTarget and
                // DraggableObject, or this line dereferences null.
                go.GetComponent<UIDragObject>().enabled = isGearUp;
                go.GetComponent<DropTarget>().enabled = isGearUp;
                go.GetComponent<DraggableObject>().enabled = isGearUp;
                // Views are refreshed only when dragging is turned back on.
                if(isGearUp)
                    go.updateView();
            }

        }
    }

    private System.Collections.Generic.List<SpellTroopGearButtonController> FilledButtons;
}

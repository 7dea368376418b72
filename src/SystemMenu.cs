/*
 * Builds a vertical menu by cloning a button prefab into the ButtonPanel child, placing buttons 61
 * units apart downward. It stretches and moves MenuBackground to fit them, and every button shares
 * buttonClickHandler.
 */
using UnityEngine;

public class SystemMenu : TOEMonoBehavior {
	private int nextButtonLocationY = 120;
	private int buttonCnt = 0;
	float firstButtonY;
	public ButtonUI.BUTTON_PRESS_HANDLER buttonClickHandler;
	int bgStartYScale = 320;
	// Use this for initialization
	void Start () {
	}
	
	public void addButtons(string[] buttons, GameObject buttonSource){
		// Five or more buttons start the column at y 40 instead of 120.
		if(buttons.Length >= 5){
			nextButtonLocationY = 40;
		}
		for(int i =0; i < buttons.Length; i++){
			// Null entries are skipped and take no slot.
			if(buttons[i] != null){
				addButton(buttons[i], buttonSource);
			}
		}
	}
	
	public void addButton(string buttonTxt, GameObject buttonSource) {
		Transform front = transform.Find("ButtonPanel");
		
		GameObject obj = Instantiate(buttonSource) as GameObject;
		obj.transform.parent = front.transform;
		
		obj.name = "Button_"+buttonTxt;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.position = new Vector3(0, nextButtonLocationY, 0);
		obj.transform.localPosition = new Vector3(0, nextButtonLocationY, 0);
		if(buttonCnt == 0) {
			firstButtonY = nextButtonLocationY;
		}
		
		ButtonUI bui = obj.GetComponent<ButtonUI>();
		bui.buttonClickHandler = buttonClickHandler;
		bui.setText(buttonTxt);
		
		nextButtonLocationY -= 61;
		buttonCnt++;
		
		// The background height changes by 61 per button above three: five buttons give 320 + 2*61
		// = 442, and one button gives 320 - 2*61 = 198.
		float newScaleY = bgStartYScale + ((buttonCnt-3)*61);
		Transform bgTrans = front.Find("MenuBackground");
		bgTrans.localScale = new Vector3(bgTrans.localScale.x, newScaleY, 1);
		// The background stays placed 118 above the first button's y.
		bgTrans.localPosition = new Vector3(bgTrans.localPosition.x, firstButtonY+118, bgTrans.localPosition.z);
		// The profile button is enabled only when player data has a non-empty city name.
		if(buttonTxt == Strings.MENU_PROFILE) {
			PlayerInfo pi = getPlayerData();
			UIImageButton uib = obj.GetComponent<UIImageButton>();
			bool enableButton = false;
			if(pi != null){
				string cityName = getPlayerData().cityName;
				if(cityName != null && cityName.Length > 0) {
					enableButton = true;
				}
			}
			uib.isEnabled = enableButton;
			
		}
	}
}

using UnityEngine;

/// <summary>
/// The main scene: a camera, the GlobalManagerInstancer (its prefabs/_GlobalManager is registered by
/// GlobalManagerSetup) and the system menu, which shows Play and the general buttons here.
/// AddSystemMenu and AddTutorialPanel serve the other scenes' builders too.
/// </summary>
public static class MainScene
{
	public static void Build()
	{
		AddCamera("Main Camera");
		new GameObject("GlobalManagerInstancer").AddComponent<GlobalManagerInstancer>();
		AddSystemMenu();
	}

	public static Camera AddCamera(string name)
	{
		GameObject cam = new GameObject(name);
		cam.tag = "MainCamera";
		return cam.AddComponent<Camera>();
	}

	/// <summary>
	/// A UI camera holding the scene's tooltip, the achievement notices and the SystemMenuController
	/// with its menu, button, popup and modal-plane prefabs, and the tutorial popup prefab that SystemMenuController.tutorialCheck loads.
	/// </summary>
	public static SystemMenuController AddSystemMenu()
	{
		GameObject uiCam = new GameObject("UICamera");
		uiCam.AddComponent<Camera>();
		uiCam.AddComponent<UICamera>();
		SystemMenuController smc = Child(uiCam, "SystemMenuController").AddComponent<SystemMenuController>();

		// The scene's tooltip: a title and, in its sub panel, the text.
		UITooltip_Title tip = Child(uiCam, "Tooltip").AddComponent<UITooltip_Title>();
		tip.uiCamera = uiCam.GetComponent<Camera>();
		tip.title = Child(tip.gameObject, "Title").AddComponent<UILabel>();
		tip.text = Child(Child(tip.gameObject, "Panel"), "Text").AddComponent<UILabel>();

		// The notices of newly earned achievements, shown in every scene.
		AchievementScreenDisplay notices = Child(uiCam, "AchievementNotices").AddComponent<AchievementScreenDisplay>();
		notices.Container = Child(notices.gameObject, "Container");
		notices.Container.AddComponent<UIAnchor>();
		notices.ScreenDisplayItem = AchievementRow("Prefabs/Achievements/Notice");

		GameObject menu = EngineHost.NewPrefab("Prefabs/SystemMenu");
		menu.AddComponent<SystemMenu>();
		Child(Child(menu, "ButtonPanel"), "MenuBackground");
		smc.SystemMenuRef = menu;

		GameObject button = EngineHost.NewPrefab("Prefabs/MenuButton");
		button.AddComponent<ButtonUI>();
		ImageButton(button);
		Child(button, "Label").AddComponent<UILabel>();
		smc.MenuButtonRef = button;

		GameObject confirm = EngineHost.NewPrefab("Prefabs/ConfirmationPopup");
		ConfirmationPopupController cpc = confirm.AddComponent<ConfirmationPopupController>();
		cpc.Title = Child(confirm, "Title").AddComponent<UILabel>();
		cpc.Message = Child(confirm, "Message").AddComponent<UILabel>();
		cpc.Button1Label = Child(Button(confirm, "OKButton", confirm, "OKClicked"), "Label").AddComponent<UILabel>();
		cpc.Button2Label = Child(Button(confirm, "CancelButton", confirm, "CancelClicked"), "Label").AddComponent<UILabel>();
		cpc.Button1Label.text = "OK";
		cpc.Button2Label.text = "Cancel";
		smc.ConfirmationPopup = confirm;

		smc.OptionsPopup = OptionsPopup();
		smc.ProfilePopup = ProfilePopup();
		smc.modalPlane = EngineHost.NewPrefab("Prefabs/ModalPlane");
		// A plane, 10 units a side before openModalPlane scales it: its collider takes the mouse from the scene behind a modal.
		smc.modalPlane.AddComponent<BoxCollider>().size = new Vector3(10f, 0f, 10f);

		GameObject tut = EngineHost.NewPrefab("Prefabs/Tutorial/TutorialPopup");
		TutorialPopupController tpc = tut.AddComponent<TutorialPopupController>();
		tpc.TutorialTitle = Child(tut, "Title").AddComponent<UILabel>();
		tpc.TutorialContainer = Child(tut, "Container");
		// Close reaches the panel inside the popup (closes the modal), then the popup (TutorialClosed to
		// _GameLogic, which may open the next modal, as the city's policy notice).
		GameObject close = Button(tut, "CloseButton", tpc.TutorialContainer, "OnCloseButton");
		close.GetComponent<UIButtonMessage>().includeChildren = true;
		Message(close, tut, "OnCloseButton");
		return smc;
	}

	/// <summary>
	/// The options popup: the resolution list, a quality checkbox per quality level ("GoodCheckbox"...),
	/// the citizen voice checkbox, OK and Cancel.
	/// </summary>
	static GameObject OptionsPopup()
	{
		GameObject pop = EngineHost.NewPrefab("Prefabs/OptionsPopup");
		OptionsPopupController opc = pop.AddComponent<OptionsPopupController>();
		GameObject res = Child(pop, "Resolution");
		opc.resolutionOptions = res.AddComponent<ResolutionOptions>();
		opc.resolutionOptions.popupList = Child(res, "PopupList").AddComponent<UIPopupList>();

		GameObject quality = Child(pop, "Quality");
		opc.qualityButtons = quality.AddComponent<RadioButtons>();
		opc.qualityButtons.liveChanges = true;
		string[] names = QualitySettings.names;
		opc.qualityButtons.buttons = new UICheckbox[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject box = Child(quality, names[i] + "Checkbox");
			// The checkbox turns on before RadioButtons hears of the click.
			opc.qualityButtons.buttons[i] = box.AddComponent<UICheckbox>();
			Message(box, quality, "ButtonClicked");
		}
		opc.voiceCheckbox = Child(pop, "VoiceCheckbox").AddComponent<UICheckbox>();
		opc.voiceCheckbox.gameObject.AddComponent<BoxCollider>();
		Button(pop, "OKButton", pop, "OnOKButton");
		Button(pop, "CancelButton", pop, "cancelChanges");
		return pop;
	}

	/// <summary>
	/// The profile popup: the city's achievements list, a checkbox per category ("Checkbox_City"...),
	/// the earned count and the "completed on top" checkbox.
	/// </summary>
	static GameObject ProfilePopup()
	{
		GameObject pop = EngineHost.NewPrefab("Prefabs/ProfilePopup");
		AchievementController ac = pop.AddComponent<AchievementController>();
		ac.DragPanel = Child(pop, "List").AddComponent<UIDraggablePanel>();
		ac.AchievementItemRenderer = AchievementRow("Prefabs/Achievements/Item");
		ac.AchieveCountLabel = Child(pop, "Count").AddComponent<UILabel>();
		ac.completedTop = Child(pop, "CompletedTop").AddComponent<UICheckbox>();
		ac.completedTop.gameObject.AddComponent<BoxCollider>();
		string[] categories = { "All", "City", "Troop", "Rune", "Conquest", "Collector", "Negative" };
		ac.categories = new UICheckbox[categories.Length];
		for (int i = 0; i < categories.Length; i++)
		{
			GameObject box = Child(pop, "Checkbox_" + categories[i]);
			ac.categories[i] = box.AddComponent<UICheckbox>();
			Message(box, pop, "categoryClicked");
		}
		return pop;
	}

	/// <summary>An achievement row registered under path: title, description, icon, progress bar and "new" mark.</summary>
	static GameObject AchievementRow(string path)
	{
		GameObject row = EngineHost.NewPrefab(path);
		row.AddComponent<BoxCollider>();
		AchievementRendererController rc = row.AddComponent<AchievementRendererController>();
		rc.Title = Child(row, "Title").AddComponent<UILabel>();
		rc.Desc = Child(row, "Desc").AddComponent<UILabel>();
		rc.icon = Child(row, "Icon").AddComponent<UISprite>();
		rc.IndicatorBG = Child(row, "IndicatorBG").AddComponent<UISprite>();
		rc.Indicator = Child(row, "Indicator").AddComponent<UISprite>();
		rc.NewIndicator = Child(row, "New").AddComponent<UISprite>();
		return row;
	}

	/// <summary>
	/// Registers the tutorial panel "Prefabs/Tutorial/Tut_Panel_" + name with sections Content1..N,
	/// and Next and Back buttons; the popup around it has the Close button.
	/// </summary>
	public static GameObject AddTutorialPanel(string name, int sections)
	{
		GameObject panel = EngineHost.NewPrefab("Prefabs/Tutorial/Tut_Panel_" + name);
		TutorialController tc = panel.AddComponent<TutorialController>();
		tc.PanelContainer = Child(panel, "Panel").AddComponent<UIPanel>();
		for (int i = 1; i <= sections; i++)
		{
			Child(tc.PanelContainer.gameObject, "Content" + i);
		}
		tc.NextButton = ImageButton(Button(panel, "NextButton", panel, "OnNextButton"));
		tc.BackButton = ImageButton(Button(panel, "BackButton", panel, "OnBackButton"));
		return panel;
	}

	/// <summary>A child object; under a prefab it stays outside the scene.</summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A child that sends functionName to target when clicked.</summary>
	public static GameObject Button(GameObject parent, string name, GameObject target, string functionName)
	{
		return Message(Child(parent, name), target, functionName);
	}

	/// <summary>An NGUI image button on the object, with the collider that its isEnabled switches.</summary>
	public static UIImageButton ImageButton(GameObject go)
	{
		if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
		return go.AddComponent<UIImageButton>();
	}

	static GameObject Message(GameObject go, GameObject target, string functionName)
	{
		// An NGUI button takes the mouse through its collider.
		if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
		UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = functionName;
		return go;
	}
}

/*
 * Checks the game's small behaviours one at a time on bare GameObjects, by stepping the engine
 * host frame by frame. Each test starts with EngineHost.Reset, builds only the objects and
 * components it needs, and moves time with Step or RunFrames. Key and mouse state is set on the
 * host before a step, so input tests must step the host between setting and releasing a key.
 * Catcher records the button messages it receives. Go, Tap and Near keep the tests short.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CricketsUtilities;
using UnityEngine;
using Xunit;

// Issue 2: the first commit's small behaviours, run through frames of the engine stand-in.
public class Issue2BehaviourTests
{
	/// <summary>
	/// Receives the messages a ButtonUI sends up to its parent, so the test can check what was
	/// reported and in which order.
	/// </summary>
	public class Catcher : MonoBehaviour
	{
		public List<string> got = new List<string>();
		void OnButtonClick(ButtonUI b) { got.Add("click " + b.val); }
		void OnButtonUIHoverOn(ButtonUI b) { got.Add("hover"); }
	}

	/// <summary>
	/// Compares to three decimal places, which absorbs float error in angles and sine values.
	/// </summary>
	static void Near(float expected, float actual) { Assert.Equal(expected, actual, 3); }

	static GameObject Go(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Holds the key for one 0.02 s frame and releases it in the next, so a behaviour sees both the
	/// press and the release.
	/// </summary>
	static void Tap(KeyCode key)
	{
		EngineHost.SetKey(key, true);
		EngineHost.Step(0.02f);
		EngineHost.SetKey(key, false);
		EngineHost.Step(0.02f);
	}

	/// <summary>
	/// One 0.1 s step checks each mover's first frame. The face object turns towards the camera at
	/// x 10, the spinner reaches 27 degrees, and the rotator stays at 0 because it isn't playing
	/// yet.
	/// </summary>
	[Fact]
	public void MovingBehavioursTurnAndBobEachFrame()
	{
		EngineHost.Reset();
		var cam = Go("cam").AddComponent<Camera>();
		cam.transform.position = new Vector3(10, 0, 0);
		var face = Go("face").AddComponent<FaceCamera>();
		face.faceCamera = cam;
		var spin = Go("spin").AddComponent<SpinCam>();
		spin.spinCam = new Vector3(0, 90, 0);
		var rot = Go("rot").AddComponent<ProcessingRotatingObject>();
		rot.normalAxis = new Vector3(0, 90, 0);
		var bob = Go("bob").AddComponent<BestiaryMobFloatController>();
		var arrow = Go("arrowRoot").AddComponent<ConquestArrowBounce>();
		arrow.ArrowObject = Go("arrow").transform;
		var hint = Go("hint").AddComponent<TutorialPointerHint>();
		hint.sprite = Go("pointer").AddComponent<UISprite>();

		EngineHost.Step(0.1f);
		Assert.True(face.transform.forward == new Vector3(1, 0, 0));
		Near(27f, spin.transform.rotation.eulerAngles.y);
		Near(0f, rot.transform.rotation.eulerAngles.y);
		// The float controller moves only a tiny amount upwards in the first 0.1 s.
		Assert.InRange(bob.transform.localPosition.y, 1e-6f, 3e-5f);
		Near(Mathf.Sin(0.5f) * 10.1f, arrow.ArrowObject.localPosition.x);
		Near(3.5f + Mathf.Sin(0.5f) * 2.5f, hint.sprite.transform.localPosition.y);

		// Once playing, the rotator turns 90 degrees per second about Y: 0.5 s gives 45 degrees.
		rot.isPlaying = true;
		EngineHost.Step(0.5f);
		Near(45f, rot.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void SliderEasesOutThenInAndRests()
	{
		EngineHost.Reset();
		var slider = Go("slider").AddComponent<SliderInOut>();
		slider.transform.localPosition = new Vector3(0.5f, 2, 0);
		// Six half-second frames settle the slider at its resting x of 0.01. Sliding out reaches
		// 0.1, and sliding back in leaves it between the two after one frame.
		EngineHost.RunFrames(6, 0.5f);
		Assert.Equal(0.01f, slider.transform.localPosition.x);
		slider.slide(true);
		EngineHost.RunFrames(4, 0.5f);
		Assert.Equal(0.1f, slider.transform.localPosition.x);
		slider.slide(false);
		EngineHost.Step(0.5f);
		Assert.InRange(slider.transform.localPosition.x, 0.011f, 0.099f);
	}

	[Fact]
	public void TimedObjectsDeactivateOrDestroyWhenTimeRunsOut()
	{
		EngineHost.Reset();
		var keep = Go("keep").AddComponent<TimedObjectDestruct>();
		// With the second argument true the object is deactivated rather than destroyed. After two
		// 0.4 s frames it has 0.2 s left and is still active, and the next 0.4 s frame deactivates
		// it.
		keep.SetTime(1f, true);
		var gone = Go("gone").AddComponent<TimedObjectDestruct>();
		gone.SetTime(0.5f);
		var idle = Go("idle").AddComponent<TimedObjectDestruct>();
		// A time set directly, without SetTime or initSet, never counts down, so this object
		// survives.
		idle.timeLeft = 0.1f;
		GameObject prefab = EngineHost.NewPrefab("fx/timed");
		var timed = prefab.AddComponent<TimedObjectDestruct>();
		timed.initSet = true;
		timed.timeLeft = 0.3f;
		// The clone inherits initSet and 0.3 s from the prefab, so it is destroyed within the two
		// frames.
		var clone = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<TimedObjectDestruct>();

		EngineHost.RunFrames(2, 0.4f);
		Near(0.2f, keep.timeLeft);
		Assert.True(keep.gameObject.activeSelf);
		Assert.True(gone == null);
		Assert.True(clone == null);
		Assert.True(idle != null);
		EngineHost.Step(0.4f);
		Assert.False(keep.gameObject.activeSelf);
	}

	[Fact]
	public void ParticleScalerAndTileReplay()
	{
		EngineHost.Reset();
		var root = Go("pfx");
		var own = root.AddComponent<ParticleSystem>();
		own.startSize = 2; own.startSpeed = 4;
		var child = Go("child", root).AddComponent<ParticleSystem>();
		child.startSize = 1;
		// Each scale change multiplies sizes by the new scale over the previous one. The first
		// change to 3 gives 2 to 6 and 4 to 12, while the child stays at 1 because children are
		// excluded.
		var scaler = root.AddComponent<ParticleSystemScaler>();
		scaler.scale = 3;
		EngineHost.Step(0.02f);
		Assert.Equal(new[] { 6f, 12f, 1f }, new[] { own.startSize, own.startSpeed, child.startSize });
		// Going from 3 to 1.5 multiplies by 0.5: 6 becomes 3, and the child, now included, goes
		// from 1 to 0.5.
		scaler.includeChildren = true;
		scaler.scale = 1.5f;
		EngineHost.Step(0.02f);
		Assert.Equal(new[] { 3f, 0.5f }, new[] { own.startSize, child.startSize });
		// A zero scale on the way to another value leaves the sizes to scale from.
		scaler.scale = 0f;
		EngineHost.Step(0.02f);
		scaler.scale = 3f;
		EngineHost.Step(0.02f);
		Assert.Equal(new[] { 6f, 1f }, new[] { own.startSize, child.startSize });

		var tile = Go("tile");
		var ps = tile.AddComponent<ParticleSystem>();
		ps.Stop();
		tile.AddComponent<PFX_SpecialTileReplay>();
		// A stopped tile effect doesn't replay within four one-second frames, but it is playing
		// again within eight.
		EngineHost.RunFrames(4, 1f);
		Assert.False(ps.isPlaying);
		EngineHost.RunFrames(4, 1f);
		Assert.True(ps.isPlaying);
	}

	[Fact]
	public void SceneTintLabelsDataPathsAndEffectCache()
	{
		EngineHost.Reset();
		GameObject prefab = EngineHost.NewPrefab("tinted");
		prefab.AddComponent<MeshRenderer>();
		var tint = prefab.AddComponent<SetAlphaBasedOnScene>();
		tint.copyMat = new Material("Diffuse");
		tint.normalColor = new Color(1, 1, 1, 1);
		tint.specificColor = new Color(1, 0, 0, 0.5f);
		tint.specificScene = Strings.SCENE_BATTLE;
		// Every loaded scene is built by cloning the tinted prefab, so the scene load runs the
		// component on a fresh instance.
		EngineHost.SceneBuilder = name => UnityEngine.Object.Instantiate(prefab);
		Application.LoadLevel(Strings.SCENE_BATTLE);
		EngineHost.Step(0.02f);
		// In the chosen scene the renderer's alpha is 0.5. copyMat keeps an alpha of 1, so the
		// colour went onto the renderer's material and not onto the shared one.
		Assert.Equal(0.5f, ((MeshRenderer)UnityEngine.Object.FindObjectOfType(typeof(MeshRenderer))).material.color.a);
		Assert.Equal(1f, tint.copyMat.color.a);
		Application.LoadLevel(Strings.SCENE_CITY);
		Assert.Equal(1f, ((MeshRenderer)UnityEngine.Object.FindObjectOfType(typeof(MeshRenderer))).material.color.a);

		var camObj = Go("Main Camera");
		camObj.tag = "MainCamera";
		camObj.AddComponent<Camera>();
		var farm = Go("Farm", Go("Buildings"));
		farm.AddComponent<BuildingLabel>();
		EngineHost.Step(0.02f);
		// The label is made as a sibling named after the building with "_Label", with the
		// building's name as its text and a font size of 20.
		GUIText text = farm.transform.parent.Find("Farm_Label").GetComponent<GUIText>();
		Assert.Equal("Farm", text.text);
		Assert.Equal(20, text.fontSize);
		Assert.True(text.transform.position == Camera.main.WorldToViewportPoint(new Vector3(-5, 0, -5)));

		var calv = Go("calv").AddComponent<CalvatecBehaviour>();
		// Data file paths are built under Application.persistentDataPath with a "/" separator.
		Assert.Equal(Application.persistentDataPath + "/save.dat", calv.makeDataFilePath("save.dat"));

		var pfx = new PFXManager();
		// An unknown effect path gives null. A registered prefab comes back placed at the
		// requested point, and loadFX takes an existing object as the source for its path.
		Assert.Null(pfx.getFX("fx/none", Vector3.zero));
		EngineHost.NewPrefab("fx/boom");
		GameObject boom = pfx.getFX("fx/boom", new Vector3(1, 2, 3));
		Assert.True(boom.transform.position == new Vector3(1, 2, 3));
		pfx.loadFX("fx/spark", Go("spark"));
		Assert.StartsWith("spark", pfx.getFX("fx/spark", Vector3.zero).name);
	}

	[Fact]
	public void ValueDisplaysWriteTheirLabelsAndIcons()
	{
		EngineHost.Reset();
		var display = Go("display").AddComponent<ResourceDisplayItem>();
		display.valueDisplay = Go("value").AddComponent<UILabel>();
		// Setting the same value again doesn't rewrite the label, so the manual edit survives.
		// Only a new value, 6, replaces it.
		display.setValue(5);
		display.valueDisplay.text = "edited";
		display.setValue(5);
		Assert.Equal("edited", display.valueDisplay.text);
		display.setValue(6);
		Assert.Equal("6", display.valueDisplay.text);

		var cost = Go("cost").AddComponent<ResourceCostIndicator>();
		cost.HeaderLabel = Go("h").AddComponent<UILabel>();
		cost.ValueLabel = Go("v").AddComponent<UILabel>();
		cost.setType(RESOURCE_COST_TYPES.WOOD);
		// NONE leaves the header and resource from the earlier WOOD call as "Lumber".
		cost.setType(RESOURCE_COST_TYPES.NONE);
		cost.setValue("12");
		Assert.Equal(new[] { "Lumber", "Lumber", "12" }, new[] { cost.HeaderLabel.text, cost.resource, cost.ValueLabel.text });

		var stat = Go("stat");
		var statName = Go("StatName", stat).AddComponent<UILabel>();
		var statValue = Go("StatValue", stat).AddComponent<UILabel>();
		// The stat controller fills the children named StatName and StatValue.
		stat.AddComponent<StatItemController>().setValues("Kills", "7");
		Assert.Equal("Kills 7", statName.text + " " + statValue.text);

		var unit = Go("unit");
		var icon = Go("icon", unit).AddComponent<UISprite>();
		var label = Go("label", unit).AddComponent<UILabel>();
		var renderer = unit.AddComponent<UnitCostRendererController>();
		// After two calls and one frame, the icon is ResourceIconBasicOre and the label shows 7.
		renderer.setData(5, "ore");
		renderer.setData(7, "gems");
		EngineHost.Step(0.02f);
		Assert.Equal("ResourceIconBasicOre 7", icon.spriteName + " " + label.text);
	}

	[Fact]
	public void ButtonsReportClicksHoversTooltipsAndChoices()
	{
		EngineHost.Reset();
		var tip = Go("tooltip").AddComponent<UITooltip>();
		tip.text = Go("tipLabel").AddComponent<UILabel>();
		tip.uiCamera = Go("uiCam").AddComponent<Camera>();
		var panel = Go("panel").AddComponent<Catcher>();
		var button = Go("button", panel.gameObject).AddComponent<ButtonUI>();
		var label = Go("Label", button.gameObject).AddComponent<UILabel>();
		var sprite = Go("Sprite", button.gameObject).AddComponent<UISprite>();
		button.setText("Play");
		button.setSprite("IconPlay");
		Assert.Equal("Play IconPlay", label.text + " " + sprite.spriteName);

		// Of the three OnClick messages, sent with the mouse held, after its release and after a
		// handler is set, the parent records exactly one click. The handler gets the button
		// itself.
		EngineHost.SetMouseButton(0, true);
		EngineHost.Step(0.02f);
		button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		EngineHost.SetMouseButton(0, false);
		EngineHost.Step(0.02f);
		button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		ButtonUI pressed = null;
		button.buttonClickHandler = b => pressed = b;
		button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		button.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(new[] { "click Play", "hover" }, panel.got);
		Assert.Same(button, pressed);

		button.toolTipValue = "Start a battle";
		button.SendMessage("OnTooltip", true, SendMessageOptions.DontRequireReceiver);
		Assert.Equal("Start a battle", tip.text.text);
		// Hiding the tooltip fades its label to an alpha of 0.
		button.SendMessage("OnTooltip", false, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(0f, tip.text.alpha);

		var menu = Go("menu").AddComponent<ButtonClicked>();
		string chosen = null;
		menu.ButtonClickHandlerFunc = s => chosen = s;
		var msg = Go("Options").AddComponent<UIButtonMessage>();
		Go("Label", msg.gameObject).AddComponent<UILabel>().text = "OPTIONS";
		msg.target = menu.gameObject;
		msg.functionName = "ButtonClickedHandler";
		// The menu's callback gets the button's label text in lower case: OPTIONS becomes options.
		msg.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Assert.Equal("options", chosen);

		var popup = Go("popup").AddComponent<ConfirmationPopupController>();
		var answers = new List<int>();
		popup.callback = answers.Add;
		// Cancel reports 1 and OK reports 0, in the order they were clicked.
		popup.CancelClicked();
		popup.OKClicked();
		Assert.Equal(new[] { 1, 0 }, answers);
	}

	[Fact]
	public void SpeedCheatDoublesHalvesResetsAndPauses()
	{
		EngineHost.Reset();
		var cheat = Go("cheat").AddComponent<Cheats_ControlGameSpeed>();
		// PageUp doubles the speed and PageDown halves it: 1, then 2, then 1, then 0.5. End resets
		// it to 1.
		Tap(KeyCode.PageUp);
		Assert.Equal(2f, Time.timeScale);
		Tap(KeyCode.PageDown);
		Tap(KeyCode.PageDown);
		Assert.Equal(0.5f, Time.timeScale);
		Tap(KeyCode.End);
		Tap(KeyCode.PageUp);
		// Home pauses at 0, and PageUp does nothing while paused. Home again resumes at 2, the
		// speed in place before the pause, and PageUp then gives 4.
		Tap(KeyCode.Home);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(cheat.isPaused);
		Tap(KeyCode.PageUp);
		Assert.Equal(0f, Time.timeScale);
		Tap(KeyCode.Home);
		Assert.Equal(2f, Time.timeScale);
		Tap(KeyCode.PageUp);
		Assert.Equal(4f, Time.timeScale);
		// Destroying the cheat object puts the time scale back to 1.
		UnityEngine.Object.Destroy(cheat.gameObject);
		EngineHost.Step(0.02f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CreditsLabelFadesOnInputAndImagesFlyRestAndFade()
	{
		EngineHost.Reset();
		GameObject prefab = EngineHost.NewPrefab("credits/escape");
		var helperPrefab = prefab.AddComponent<CreditsEscapeHelper>();
		helperPrefab.Label = prefab.AddComponent<UILabel>();
		helperPrefab.Label.alpha = 1;
		helperPrefab.HoldTime = 1f;
		// A new instance starts hidden at an alpha of 0, even though the prefab's label was at 1.
		var escape = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<CreditsEscapeHelper>();
		Assert.Equal(0f, escape.Label.alpha);
		// Escape doesn't show the label, but another key does: D brings it to full alpha within
		// 0.5 s. It holds for about HoldTime, then fades out to 0.
		Tap(KeyCode.Escape);
		EngineHost.RunFrames(10, 0.1f);
		Assert.Equal(0f, escape.Label.alpha);
		Tap(KeyCode.D);
		EngineHost.RunFrames(5, 0.1f);
		Assert.True(escape.Label.alpha >= 1f);
		EngineHost.RunFrames(12, 0.1f);
		Assert.True(escape.Label.alpha < 1f);
		EngineHost.RunFrames(10, 0.1f);
		Assert.True(escape.Label.alpha <= 0f);

		var info = new CreditsImageInfo { image = new Texture2D(64, 32), text = "Artist" };
		var tex = Go("image").AddComponent<UITexture>();
		var lbl = Go("caption").AddComponent<UILabel>();
		// Go sizes the texture's transform to the image's pixels, 64 by 32, and sets the caption.
		info.Go(tex, lbl);
		info.SetLocalPositions(new Vector3(30, 0, 0), new Vector3(50, 0, 0));
		Assert.True(tex.transform.localScale == new Vector3(64, 32, 1));
		Assert.Equal("Artist", lbl.text);
		var states = new List<CreditsImageInfo.ImageState>();
		// Over five 0.02 s updates the image spends two updates moving on screen and is at rest by
		// the fifth.
		for (int i = 0; i < 5; i++) { info.UpdateMovement(0.02f); states.Add(info.currentState); }
		Assert.Equal(CreditsImageInfo.ImageState.AT_REST, states[4]);
		Assert.Equal(2, states.Count(s => s == CreditsImageInfo.ImageState.MOVING_ONSCREEN));
		info.UpdateRest(7.5f);
		// Fading at 0.5 per call takes 50 or 51 calls before UpdateFadeOut returns true. The state
		// may still be fading after that, so the next loop runs it to COMPLETE.
		int calls = 1;
		while (!info.UpdateFadeOut(0.5f)) calls++;
		Assert.InRange(calls, 50, 51);
		while (info.currentState == CreditsImageInfo.ImageState.FADING_OUT) info.UpdateFadeOut(0.5f);
		Assert.Equal(CreditsImageInfo.ImageState.COMPLETE, info.currentState);
		Assert.True(tex.alpha <= 0f);
	}

	[Fact]
	public void AltPSavesNumberedPngScreenshots()
	{
		EngineHost.Reset();
		// Clears the handler's static trigger list and instance through reflection, so that
		// handlers from earlier tests in the process don't react to the keys.
		typeof(ScreenshotHandler).GetField("triggers", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<ScreenshotKeyboardTrigger>());
		ScreenshotHandler.instance = null;
		string home = Environment.GetEnvironmentVariable("HOME");
		string temp = Path.Combine(Path.GetTempPath(), "issue2-shots-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(temp, "Documents"));
		Environment.SetEnvironmentVariable("HOME", temp);
		try
		{
			Go("GlobalManager").AddComponent<ToE2ScreenshotHandler>();
			// The folder and file names are the handler's own (set when it starts).
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ScreenshotHandler.COMPANY_NAME, ScreenshotHandler.FOLDER_NAME, "Screenshots");
			string name = ScreenshotHandler.DEFAULT_FILENAME;
			Assert.StartsWith(temp, folder);
			Tap(KeyCode.P);
			// P without Alt takes no shot and doesn't even create the folder.
			Assert.False(Directory.Exists(folder));
			EngineHost.SetKey(KeyCode.RightAlt, true);
			Tap(KeyCode.P);
			Tap(KeyCode.P);
			// While RightAlt is held, each P gives a new numbered file, _0 and then _1.
			Assert.Equal(new[] { name + "_0.png", name + "_1.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
			// The file starts with the PNG signature bytes, so real PNG data was written.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Path.Combine(folder, name + "_1.png")).Take(4));
		}
		finally
		{
			Environment.SetEnvironmentVariable("HOME", home);
			if (Directory.Exists(temp)) Directory.Delete(temp, true);
		}
	}

	[Fact]
	public void Unity3DUtilsSearchTheTreeAndMixVectors()
	{
		EngineHost.Reset();
		var root = Go("root");
		var a = Go("A", root);
		a.AddComponent<BoxCollider>();
		var c = Go("C", Go("B", root));
		// C is a grandchild of root, so it is found only when the third argument is true.
		Assert.Null(Unity3DUtils.GameObjectHardFind(root, "C"));
		Assert.Same(c, Unity3DUtils.GameObjectHardFind(root, "C", true));
		Assert.Same(a, Unity3DUtils.GameObjectHardFind<BoxCollider>(root));
		Assert.True(Unity3DUtils.HasComponent<BoxCollider>(a));
		Assert.Equal(new[] { a }, Unity3DUtils.FindGameObjectsWithComponent<BoxCollider>());
		Assert.Empty(Unity3DUtils.FindComponents<Camera>(true));
		Unity3DUtils.SetLayerRecursively(root, 5);
		Assert.Equal(5, c.layer);
		Assert.Equal(new[] { "A", "C" }, Unity3DUtils.GetClassAttributesFromList<string, GameObject>(new List<GameObject> { a, c }, "name"));

		Assert.True(Unity3DUtils.ParseVector3("(1,2,3)") == new Vector3(1, 2, 3));
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// Under German culture the comma is the decimal separator, yet "1.5" must still parse as
		// 1.5.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { Assert.True(Unity3DUtils.ParseVector3("(1.5, 2, 3)") == new Vector3(1.5f, 2, 3)); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		Assert.True(Unity3DUtils.ChangeVector3(Vector3.zero, "Y", 4) == new Vector3(0, 4, 0));
		// The hashtable form starts from "original" and replaces only the axes it names.
		Assert.True(Unity3DUtils.ChangeVector3(new Hashtable { { "original", Vector3.one }, { "z", 7 } }) == new Vector3(1, 1, 7));
		Assert.True(Unity3DUtils.ChangeVector3(new Hashtable { { "original", Vector3.one }, { "x", 0.5f } }) == new Vector3(0.5f, 1, 1));
		Assert.True(Unity3DUtils.BasicCalculationsForV3(new Vector3(2, 3, 4), new Vector3(2, 2, 2), '*') == new Vector3(4, 6, 8));
		// Moves up to 4 units towards the target: from 0 to 10 on x stops at 4.
		Assert.True(Unity3DUtils.MoveToPoint(Vector3.zero, new Vector3(10, 0, 0), 4) == new Vector3(4, 0, 0));
		Near(90f, Unity3DUtils.CalculateAngle(Vector3.zero, Vector3.right, new Vector3(0, 1, 0)));
	}

	[Fact]
	public void AnimatorControllerPlaysTroopAnimationsInTurn()
	{
		EngineHost.Reset();
		var go = Go("troop");
		var anim = go.AddComponent<Animator>();
		var ctrl = go.AddComponent<AnimatorController>();
		var done = new List<string>();
		var playing = new List<string>();
		// PlayQueued plays animations in turn. "Unknown" is not in the troop table, so it is
		// skipped without a "playing" report.
		ctrl.Setup(AnimationData.troopAnimations, done.Add);
		ctrl.currentlyPlayingCallback = playing.Add;
		anim.SetInteger("Turn", 2);
		ctrl.PlayQueued("TurnLeft");
		ctrl.PlayQueued("Unknown");
		ctrl.PlayQueued("Death");
		EngineHost.Step(0.02f);
		Assert.Equal(2, anim.GetInteger("Turn"));
		EngineHost.Step(0.02f);
		// Turn keeps its earlier 2 on the first frame and switches to TurnLeft's -1 on the second.
		Assert.Equal(-1, anim.GetInteger("Turn"));
		anim.SetInTransition(true);
		anim.SetCurrentStateTag("TurnComplete");
		EngineHost.Step(0.02f);
		// While the animator is still in a transition, the TurnComplete tag doesn't count:
		// TurnLeft finishes only after the transition ends. Turn is then 0 and the completion
		// callback receives it.
		Assert.Empty(done);
		anim.SetInTransition(false);
		EngineHost.Step(0.02f);
		Assert.Equal(0, anim.GetInteger("Turn"));
		Assert.Equal(new[] { "TurnLeft" }, done);
		EngineHost.RunFrames(2, 0.02f);
		Assert.True(anim.GetBool("Death"));
		// Play replaces the queued Death: Walk becomes true and Death false.
		ctrl.Play("Walk");
		EngineHost.RunFrames(2, 0.02f);
		anim.SetCurrentStateTag("Walk");
		EngineHost.RunFrames(3, 0.02f);
		Assert.True(anim.GetBool("Walk"));
		Assert.False(anim.GetBool("Death"));
		// Stop sets Turn back to 2 and clears Walk. Each animation is reported when it starts, and
		// an empty string follows when it ends.
		ctrl.Stop();
		Assert.Equal(new object[] { 2, false }, new object[] { anim.GetInteger("Turn"), anim.GetBool("Walk") });
		Assert.Equal(new[] { "TurnLeft", "", "Death", "", "Walk", "" }, playing);
		Assert.Equal(new[] { "TurnLeft" }, done);
	}
}

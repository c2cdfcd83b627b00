/*
 * Builds each scene's object tree in code: Register hands EngineHost one builder per scene name,
 * and each builder creates GameObjects with Make, MakeText and MakeButton and wires the fields and
 * onClick listeners the controls need. Button objects carry the names of the methods they call,
 * which is what Player's click command matches. Private fields are filled through SetField by
 * reflection. Objects that must start hidden are made inactive or placed under an inactive parent.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Fills each scene with the objects a Unity scene file would hold, with the fields the scene
/// would serialize. Each Button's object is named after the method its onClick calls.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The names are the ones passed to SceneManager.LoadScene, such as "Initialize" in
	/// Player.Start.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("Initialize", BuildInitialize);
		EngineHost.RegisterScene("Title", BuildTitle);
		EngineHost.RegisterScene("Menu", BuildMenu);
		EngineHost.RegisterScene("Explain", BuildExplain);
		EngineHost.RegisterScene("Config", BuildConfig);
		EngineHost.RegisterScene("StageSelect", BuildStageSelect);
		EngineHost.RegisterScene("Main", BuildMain);
		EngineHost.RegisterScene("Result", BuildResult);
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the default local position, rotation and scale
	/// under the parent; an object made active under an inactive parent stays inactive in the
	/// hierarchy.
	/// </summary>
	private static GameObject Make(string strName, Transform parent = null, bool bActive = true)
	{
		GameObject go = new GameObject(strName);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		go.SetActive(bActive);
		return go;
	}

	private static T Make<T>(string strName, Transform parent = null) where T : Component
	{
		// When the object is active in the hierarchy, Unity runs the component's Awake inside
		// AddComponent, so fields that callers assign after this returns are still unset during
		// Awake.
		return Make(strName, parent).AddComponent<T>();
	}

	private static Text MakeText(string strName, Transform parent, string strText = "")
	{
		Text text = Make<Text>(strName, parent);
		text.text = strText;
		return text;
	}

	private static Button MakeButton(string strName, Transform parent, UnityAction call)
	{
		Button button = Make<Button>(strName, parent);
		// MakeButton returns the button so that callers can parent a label Text under it, as
		// BuildConfig does.
		button.onClick.AddListener(call);
		return button;
	}

	/// <summary>A private [SerializeField] as the scene file sets it.</summary>
	private static void SetField(object target, string strField, object value)
	{
		// GetField searches public and non-public instance fields; a misspelled name makes it
		// return null, and SetValue then throws a NullReferenceException.
		target.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	private static void BuildInitialize()
	{
		GameObject goFade = Make("UI_Fade");
		// The Image child is created before UI_Fade is added, so it already exists when UI_Fade's
		// Awake runs.
		Make<Image>("Image", goFade.transform);
		goFade.AddComponent<UI_Fade>();
		Make<InitializeControl>("InitializeControl");
	}

	private static void BuildTitle()
	{
		TitleControl control = Make<TitleControl>("TitleControl");
		MakeText("TextTitle", null, Application.productName);
		// The credit panel starts inactive and gets its text child built under it.
		control.m_UI_Credit = Make("UI_Credit", null, false);
		MakeText("TextCredit", control.m_UI_Credit.transform, "Credit");
		// Both title buttons sit at the top level with no parent.
		MakeButton("ClickScreen", null, control.ClickScreen);
		MakeButton("ClickCredit", null, control.ClickCredit);
	}

	private static void BuildMenu()
	{
		MenuControl control = Make<MenuControl>("MenuControl");
		// The three menu buttons live under UI_MainMenu.
		control.m_UI_MainMenu = Make<UI_MainMenu>("UI_MainMenu");
		Transform menu = control.m_UI_MainMenu.transform;
		MakeButton("ClickStageSelect", menu, control.ClickStageSelect);
		MakeButton("ClickExplain", menu, control.ClickExplain);
		MakeButton("ClickConfig", menu, control.ClickConfig);
	}

	private static void BuildExplain()
	{
		ExplainControl control = Make<ExplainControl>("ExplainControl");
		control.m_TextExplain = MakeText("TextExplain", null);
		MakeButton("ClickReturn", null, control.ClickReturn);
	}

	private static void BuildConfig()
	{
		ConfigControl control = Make<ConfigControl>("ConfigControl");
		UI_Config ui = control.m_UI_Config = Make<UI_Config>("UI_Config");
		// Each toggle is a button whose child Text shows ON or OFF; MakeButton's return value
		// supplies the parent transform, and the Text is stored on UI_Config.
		ui.m_TextContinuousInput = MakeText("TextContinuousInput", MakeButton("ClickChangeContinuousInput", ui.transform, control.ClickChangeContinuousInput).transform);
		ui.m_TextBGM = MakeText("TextBGM", MakeButton("ClickChangeBGM", ui.transform, control.ClickChangeBGM).transform);
		ui.m_TextVoice = MakeText("TextVoice", MakeButton("ClickChangeVoice", ui.transform, control.ClickChangeVoice).transform);
		ui.m_TextSE = MakeText("TextSE", MakeButton("ClickChangeSE", ui.transform, control.ClickChangeSE).transform);
		MakeButton("ClickReturn", null, control.ClickReturn);
	}

	private static void BuildStageSelect()
	{
		StageSelectControl control = Make<StageSelectControl>("StageSelectControl");
		UI_StageSelect ui = control.m_UI_StageSelect = Make<UI_StageSelect>("UI_StageSelect");
		ui.m_TextPage = MakeText("TextPage", ui.transform);
		// One slot per stage on a page, sized by StageSelectControl.STAGES_PER_PAGE.
		ui.m_arStageSelectButton = new UI_StageSelectButton[StageSelectControl.STAGES_PER_PAGE];
		for (int i = 0; i < ui.m_arStageSelectButton.Length; i++)
		{
			UI_StageSelectButton number = Make<UI_StageSelectButton>("Number" + i, ui.transform);
			// No listener is added here; UI_StageSelect.Init adds one per slot with its index, and
			// the objects are named Number0, Number1 and so on for the click command.
			number.m_Button = number.gameObject.AddComponent<Button>();
			number.m_Text = MakeText("Number" + i + "Label", number.transform);
			// The cleared mark is a Text whose GameObject UI_StageSelectButton.SetCleared shows or
			// hides.
			number.m_goCleared = MakeText("Number" + i + "Cleared", number.transform, "Cleared").gameObject;
			ui.m_arStageSelectButton[i] = number;
		}
		MakeButton("ClickPrev", ui.transform, control.ClickPrev);
		MakeButton("ClickNext", ui.transform, control.ClickNext);
		MakeButton("ClickMenu", null, control.ClickMenu);
	}

	private static void BuildMain()
	{
		GameController game = Make<GameController>("GameController");

		// プレハブ（シーン外のアセットの代わりに非アクティブな親の下に置く）
		Transform prefabs = Make("Prefabs", null, false).transform;
		// Objects under the inactive Prefabs object are inactive in the hierarchy, so their
		// scripts do not run and FindObjectsOfType skips them.
		StageCube cube = Make<StageCube>("StageCube", prefabs);
		cube.m_matNormal = new Material { name = "Normal" };
		cube.m_matFix = new Material { name = "Fix" };
		// The cube's renderer starts with the Normal material; m_matFix is the second material
		// StageCube keeps.
		cube.gameObject.AddComponent<Renderer>().material = cube.m_matNormal;
		cube.m_PrefabKey = Make<Rotator>("Key", prefabs).gameObject;
		cube.m_PrefabGetKeyFX = Make<ParticleSystem>("GetKeyFX", prefabs).gameObject;
		cube.m_PrefabGoalFX = Make("GoalFX", prefabs);
		// The goal effect nests par3 under GoalFX, with Aura_1 and par1 under par3.
		Transform par3 = Make<ParticleSystem>("par3", cube.m_PrefabGoalFX.transform).transform;
		Make("Aura_1", par3);
		Make("par1", par3);

		game.m_Stage = Make<Stage>("Stage");
		// m_PrefabStageCube is filled by reflection because Stage keeps it private.
		SetField(game.m_Stage, "m_PrefabStageCube", cube);

		PlayerController player = game.m_PlayerController = Make<PlayerController>("Player");
		player.transform.position = new Vector3(0, 0.5f, 0);
		// Animator is added before PlayerAnimator so it is already on the object when
		// PlayerAnimator is added.
		player.gameObject.AddComponent<Animator>();
		SetField(player, "m_PlayerAnimator", player.gameObject.AddComponent<PlayerAnimator>());
		// A new UnityEvent is created before the listener is attached, and it routes each end of a
		// grid move to GameController.OnPlayerGridMoveEnd.
		player.onGridMoveEnd = new UnityEvent();
		player.onGridMoveEnd.AddListener(game.OnPlayerGridMoveEnd);

		FollowCamera follow = game.m_FollowCamera = Make<FollowCamera>("MainCamera");
		follow.gameObject.AddComponent<Camera>();
		follow.followObject = player.transform;
		// The camera starts 10.5 up and 5 back from the player, pitched 70 degrees down: at (0,
		// 11, -5) for the player at (0, 0.5, 0).
		follow.transform.position = player.transform.position + new Vector3(0, 10.5f, -5);
		follow.transform.rotation = Quaternion.Euler(70, 0, 0);

		game.m_AdBanner = Make<AdMobBanner>("AdMobBanner");

		UIs uis = game.m_UIs = Make<UIs>("UIs");
		UI_Input input = uis.m_UI_Input = Make<UI_Input>("UI_Input", uis.transform);
		input.m_InputDrag = Make<InputDrag>("InputDrag", input.transform);
		input.m_goZoomInIcon = MakeText("ZoomInIcon", input.transform, "ZoomIn").gameObject;
		input.m_goZoomOutIcon = MakeText("ZoomOutIcon", input.transform, "ZoomOut").gameObject;
		// Only the zoom-in icon shows at first, the same state UI_Input.SetZoomIcon(true) sets.
		input.m_goZoomOutIcon.SetActive(false);
		MakeButton("SwitchCamera", input.transform, game.SwitchCamera);
		MakeButton("ClickScreenShot", input.transform, game.ClickScreenShot);
		MakeButton("MenuOpen", input.transform, game.MenuOpen);

		UI_GameMenu menu = uis.m_UI_GameMenu = Make<UI_GameMenu>("UI_GameMenu", uis.transform);
		menu.m_TextContinuousInput = MakeText("TextContinuousInput", MakeButton("ClickMenuChangeContinuousInput", menu.transform, game.ClickMenuChangeContinuousInput).transform);
		MakeButton("MenuClose", menu.transform, game.MenuClose);
		MakeButton("ClickMenuHelp", menu.transform, game.ClickMenuHelp);
		MakeButton("ClickMenuReset", menu.transform, game.ClickMenuReset);
		MakeButton("ClickMenuBackSS", menu.transform, game.ClickMenuBackSS);

		uis.m_UI_ShowResult = Make<UI_ShowResult>("UI_ShowResult", uis.transform);
		uis.m_UI_ShowResult.m_Text = MakeText("TextShowResult", uis.m_UI_ShowResult.transform);
		uis.m_UI_CountDown = Make<UI_CountDown>("UI_CountDown", uis.transform);
		uis.m_UI_CountDown.m_Text = MakeText("TextCountDown", uis.m_UI_CountDown.transform);
		// The GameObject constructor with typeof(RectTransform) gives this object a RectTransform
		// from the start, which Make does not.
		uis.m_UI_ScreenShot = new GameObject("UI_ScreenShot", typeof(RectTransform)).AddComponent<UI_ScreenShot>();
		uis.m_UI_ScreenShot.transform.SetParent(uis.transform, false);
		uis.m_UI_ScreenShot.m_RawImage = uis.m_UI_ScreenShot.gameObject.AddComponent<RawImage>();

		UI_Help help = uis.m_UI_Help = Make<UI_Help>("UI_Help", uis.transform);
		// Two help pages, shown one at a time by UI_Help.
		help.m_arPage = new GameObject[] {
			MakeText("HelpPage0", help.transform, "Help 1/2: Goal").gameObject,
			MakeText("HelpPage1", help.transform, "Help 2/2: Key").gameObject };
		// ClickHelp sits under UI_Help, so it is hidden whenever the help panel is.
		MakeButton("ClickHelp", help.transform, game.ClickHelp);
	}

	private static void BuildResult()
	{
		ResultControl control = Make<ResultControl>("ResultControl");
		UI_Result ui = control.m_UI_Result = Make<UI_Result>("UI_Result");
		ui.m_TextTitle = MakeText("TextTitle", ui.transform);
		ui.m_TextDetail = MakeText("TextDetail", ui.transform);
		// The three result buttons are kept on UI_Result so it can toggle them; the share button
		// is not kept.
		ui.m_ButtonNext = MakeButton("ClickNext", ui.transform, control.ClickNext);
		ui.m_ButtonRetry = MakeButton("ClickRetry", ui.transform, control.ClickRetry);
		ui.m_ButtonSS = MakeButton("ClickStageSelect", ui.transform, control.ClickStageSelect);
		MakeButton("ClickShareButton", ui.transform, control.ClickShareButton);

		control.m_UI_RequestReview = Make<UI_RequestReview>("UI_RequestReview");
		Transform review = control.m_UI_RequestReview.transform;
		MakeText("TextRequestReview", review, "Review");
		MakeButton("ClickRRYes", review, control.ClickRRYes);
		MakeButton("ClickRRNo", review, control.ClickRRNo);
		MakeButton("ClickRRLater", review, control.ClickRRLater);
		// The review panel is deactivated only after its children are built, so they are created
		// active and appear once the panel is shown.
		control.m_UI_RequestReview.gameObject.SetActive(false);

		control.m_AdMobInterstitial = Make<AdMobInterstitial>("AdMobInterstitial");
	}
}

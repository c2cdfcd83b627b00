/*
 * Runs the game from text commands: Main picks a save folder, Start resets EngineHost, registers
 * the scene builders and loads the Initialize scene, and each input line then goes through
 * Execute. Commands either change input state without running frames (hold, release) or act and
 * then advance time through Step, which runs one extra frame after a scene change. Drag and Drop
 * share m_vecDragPosition, so a drop releases where the last drag ended. The loop stops at end of
 * input or once EngineHost reports quit, and PlayerPrefs are saved last.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The Unity player's part: loads the first scene, runs frames and turns typed commands into input.
/// </summary>
public static class Player
{
	/// <summary>The setting that names the save folder (PlayerPrefs and the temporary cache).</summary>
	public const string SAVE_FOLDER_VARIABLE = "GAME_SAVE_DIR";

	/// <summary>
	/// Pointer position reached by the last drag; Drop sends its pointer-up event here.
	/// </summary>
	private static Vector2 m_vecDragPosition;

	public static void Main(string[] args)
	{
		string strFolder = Environment.GetEnvironmentVariable(SAVE_FOLDER_VARIABLE);
		// An unset or empty variable falls back to a "save" folder under the working directory.
		Start(string.IsNullOrEmpty(strFolder) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : strFolder);
		string strLine;
		// Console.ReadLine returns null at end of input, which ends the loop just as a quit does.
		while (!EngineHost.IsQuit && (strLine = Console.ReadLine()) != null)
		{
			Execute(strLine);
		}
		// アプリ終了時にPlayerPrefsが書き出される
		PlayerPrefs.Save();
	}

	public static void Start(string strSaveFolder)
	{
		EngineHost.Reset(strSaveFolder);
		Scenes.Register();
		SceneManager.LoadScene("Initialize");
		// Runs the Initialize scene's first frame before any command is read.
		Step();
	}

	/// <summary>One frame; after a scene change also the new scene's first frame, as the screen shows it.</summary>
	private static void Step()
	{
		string strScene = SceneManager.GetActiveScene().name;
		EngineHost.RunFrame();
		// Example: a click in Title that loads Menu changes the scene name during the first frame,
		// so a second frame runs Menu's first update; no second frame follows a quit.
		if (strScene != SceneManager.GetActiveScene().name && !EngineHost.IsQuit)
		{
			EngineHost.RunFrame();
		}
	}

	public static void Execute(string strLine)
	{
		// Splitting on spaces and tabs with empty entries dropped lets "click   ClickReturn" work;
		// a blank line gives no words and is ignored.
		string[] arWord = strLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (arWord.Length == 0 || EngineHost.IsQuit)
		{
			return;
		}
		string strArg = arWord.Length > 1 ? arWord[1] : string.Empty;
		switch (arWord[0])
		{
		case "wait":
			// Invariant culture makes "0.5" parse the same under any locale.
			Wait(float.Parse(strArg, CultureInfo.InvariantCulture));
			break;
		case "click":
			Click(strArg);
			break;
		case "press":
			// The button is down for exactly one Step and released afterwards, unlike hold and
			// release, which change state without running a frame.
			CrossPlatformInputManager.SetButtonDown(strArg);
			Step();
			CrossPlatformInputManager.SetButtonUp(strArg);
			break;
		case "hold":
			CrossPlatformInputManager.SetButtonDown(strArg);
			break;
		case "release":
			CrossPlatformInputManager.SetButtonUp(strArg);
			break;
		case "drag":
			// Takes two numbers, the x and y offset in pixels from the drag start.
			Drag(new Vector2(float.Parse(arWord[1], CultureInfo.InvariantCulture), float.Parse(arWord[2], CultureInfo.InvariantCulture)));
			break;
		case "drop":
			Drop();
			break;
		case "tap":
			// Integer division places the tap at the screen centre, e.g. (540, 960) on a 1080x1920
			// screen.
			EngineHost.ReleaseMouseButton(0, new Vector3(Screen.width / 2, Screen.height / 2, 0));
			Step();
			break;
		case "back":
			EngineHost.ReleaseKey(KeyCode.Escape);
			Step();
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + strLine);
			break;
		}
	}

	private static void Wait(float fSeconds)
	{
		// The small margin keeps float rounding from adding one more frame; zero or negative
		// seconds run no frame, since the end already lies before Time.time.
		float fEnd = Time.time + fSeconds - 0.0001f;
		while (Time.time < fEnd && !EngineHost.IsQuit)
		{
			EngineHost.RunFrame();
		}
	}

	private static void Click(string strName)
	{
		// Buttons are matched by GameObject name, and FindObjectsOfType returns only active
		// objects, so a button under a hidden panel is reported as missing.
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == strName);
		if (button == null)
		{
			Console.WriteLine("click " + strName + ": no such button on screen");
			return;
		}
		if (!button.interactable || !button.enabled)
		{
			Console.WriteLine("click " + strName + ": the button is disabled");
			return;
		}
		// onClick is invoked directly, with no pointer events, then one Step lets the listener's
		// effects show.
		button.onClick.Invoke();
		Step();
	}

	private static void Drag(Vector2 vecDelta)
	{
		InputDrag drag = UnityEngine.Object.FindObjectOfType<InputDrag>();
		if (drag == null)
		{
			Console.WriteLine("drag: no drag area on screen");
			return;
		}
		// Example: on a 1080x1920 screen "drag 100 -50" starts at (540, 1440) and moves to (640,
		// 1390); the pointer stays down until drop.
		Vector2 vecStart = new Vector2(Screen.width / 2, Screen.height * 3 / 4);
		m_vecDragPosition = vecStart + vecDelta;
		drag.OnPointerDown(new PointerEventData(null) { position = vecStart });
		Step();
		drag.OnDrag(new PointerEventData(null) { position = m_vecDragPosition });
		Step();
	}

	private static void Drop()
	{
		InputDrag drag = UnityEngine.Object.FindObjectOfType<InputDrag>();
		if (drag != null)
		{
			drag.OnPointerUp(new PointerEventData(null) { position = m_vecDragPosition });
		}
		// A Step runs even when no drag area exists.
		Step();
	}

	private static void Show()
	{
		Console.WriteLine("[Show] scene " + SceneManager.GetActiveScene().name);
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			// Newlines are escaped so each text stays on one output line.
			Console.WriteLine("  text " + text.name + ": " + text.text.Replace("\n", "\\n"));
		}
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			Console.WriteLine("  button " + button.name + (button.interactable ? "" : " (disabled)"));
		}
		PlayerController player = UnityEngine.Object.FindObjectOfType<PlayerController>();
		// Player and camera lines appear only in scenes that have a PlayerController.
		if (player != null)
		{
			Console.WriteLine("  player " + player.m_vecTargetGridPosition + " " + player.STATE);
			Console.WriteLine("  camera " + UnityEngine.Object.FindObjectOfType<FollowCamera>().transform.position);
		}
	}
}

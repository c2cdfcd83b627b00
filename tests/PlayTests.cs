/*
 * Plays stage 1 (ID 0) and stage 3 through GameTest's commands, then checks what the game's
 * objects, the active scene and PlayerPrefs hold. Most tests begin with Play, which launches the
 * game into the stage and waits until the menu button shows. Moves are then sent with Step or Run,
 * and animations are waited out in simulated seconds. The three properties look the component up
 * on each access, so they find the live object again after a scene reload. The last test checks
 * each shipped stage's data without launching.
 */
using UnityEngine;
using Xunit;

/// <summary>Playing a stage, the camera and the in-game menu.</summary>
public class PlayTests : GameTest
{
	private GameController Game { get { return Object.FindObjectOfType<GameController>(); } }
	private PlayerController PlayerCtrl { get { return Object.FindObjectOfType<PlayerController>(); } }
	private FollowCamera Camera { get { return Object.FindObjectOfType<FollowCamera>(); } }

	[Fact]
	public void ClearingStageOneSavesTheRecordAndShowsTheResult()
	{
		Play(0);
		Stage stage = Object.FindObjectOfType<Stage>();
		Assert.Equal(3, stage.m_listAddData.Count);
		Assert.True(stage.GetGoalAddData().m_StageCube.IsExistGoalFX());
		// A press followed by waits of 0.1 and 0.4 seconds adds up to the same half second that
		// Step waits; the first check falls while the walk animation is running.
		Run("press Up", "wait 0.1");
		Assert.Equal(1, PlayerCtrl.GetComponent<Animator>().GetInteger("Main"));
		Run("wait 0.4");
		Assert.Equal(new IntVector2(0, 1), PlayerCtrl.m_vecTargetGridPosition);
		// The start cell has no cube left once the player has walked off it, which is why stepping
		// back onto it falls in the next test.
		Assert.Null(stage.GetStartAddData().m_StageCube);
		Step("Up");
		Run("wait 4");
		// The colour tags are stripped so that only the shown words are compared.
		Assert.Equal("Clear", TextOf("TextShowResult").Replace("<color=#0000FFFF>", "").Replace("</color>", ""));
		Assert.True(PlayerCtrl.GetComponent<Animator>().GetBool("Salute"));
		Run("wait 3");
		Assert.Equal("Result", Scene);
		Assert.True(SingletonMono<VariableManager>.instance.resultData.bClear);
		Assert.Equal(1, PlayerPrefs.GetInt("SD_GameLog::STAGE_RECORD0::CLEARED"));
		Assert.Equal(0, PlayerPrefs.GetInt("SD_GameLog::TUTORIAL_GOAL"));
	}

	[Theory]
	[InlineData("Left")]
	[InlineData("Up Down")]
	public void SteppingOffTheStageOrOntoAUsedTileFalls(string strSteps)
	{
		// "Left" steps off the edge from the start; "Up Down" goes forward and back onto the start
		// cell, whose cube is gone.
		Play(0);
		foreach (string strStep in strSteps.Split(' '))
		{
			Step(strStep);
		}
		Assert.Equal(PlayerController.E_STATE.FALLING, PlayerCtrl.STATE);
		Run("wait 4");
		Assert.True(PlayerCtrl.transform.position.y < -10);
		Assert.Contains("GameOver", TextOf("TextShowResult"));
		Run("wait 3.5");
		Assert.Equal("Result", Scene);
		Assert.False(SingletonMono<VariableManager>.instance.resultData.bClear);
		Assert.Equal(0, PlayerPrefs.GetInt("SD_GameLog::STAGE_RECORD0::CLEARED"));
	}

	[Fact]
	public void TheGoalNeedsEveryKey()
	{
		// Stage 3: the fixed goal lies between the start and the only key.
		Play(2, 2);
		Stage stage = Object.FindObjectOfType<Stage>();
		StageCube goal = stage.GetGoalAddData().m_StageCube;
		Assert.Equal(StageCube.E_MATERIAL_KIND.FIX, goal.GetMaterialKind());
		GameObject goAura = goal.transform.Find("GoalFX(Clone)/par3/Aura_1").gameObject;
		Assert.False(goAura.activeSelf);
		Step("Up");
		// Reaching the goal without the key plays the MISS voice and leaves the player IDLE, able
		// to go on. The next Up reaches the key at (0, 2), and Down returns to the goal for the
		// clear.
		Assert.Equal("MISS", SingletonMono<VoiceManger>.instance.GetComponent<AudioSource>().clip.name);
		Assert.Equal(PlayerController.E_STATE.IDLE, PlayerCtrl.STATE);
		Step("Up");
		Assert.Equal(1, stage.GotKeyNum());
		Assert.True(goAura.activeSelf);
		Assert.NotNull(stage.GetAddDataAt(new IntVector2(0, 2)).m_StageCube.transform.Find("GetKeyFX(Clone)"));
		Step("Down");
		Assert.Equal(PlayerController.E_STATE.WAIT, PlayerCtrl.STATE);
		Run("wait 7.5");
		Assert.Equal("Result", Scene);
		Assert.True(SingletonMono<VariableManager>.instance.resultData.bClear);
	}

	[Fact]
	public void ContinuousInputKeepsWalkingWhileTheButtonIsHeld()
	{
		Play(0);
		Run("click MenuOpen", "click ClickMenuChangeContinuousInput", "click MenuClose");
		// One toggle turns continuous input off, so at launch it is on. With it off, a 1.5 second
		// hold moves one cell only; once it is back on, the same hold walks on to the goal.
		Assert.False(USER.CONTINUOUS_INPUT_ON);
		Run("hold Up", "wait 1.5", "release Up");
		Assert.Equal(new IntVector2(0, 1), PlayerCtrl.m_vecTargetGridPosition);
		Run("click MenuOpen", "click ClickMenuChangeContinuousInput", "click MenuClose", "hold Up", "wait 1.5", "release Up");
		Assert.Equal(new IntVector2(0, 2), PlayerCtrl.m_vecTargetGridPosition);
		Assert.Equal(PlayerController.E_STATE.WAIT, PlayerCtrl.STATE);
	}

	[Fact]
	public void CameraSwitchesZoomAndADragLooksAround()
	{
		Play(0);
		Run("click SwitchCamera");
		Assert.Equal(new Vector3(0, 2.5f, -5), Camera.PositionOffset);
		Assert.True(Camera.transform.rotation == Quaternion.Euler(30, 0, 0));
		Assert.NotNull(Find("ZoomOutIcon"));
		Run("click SwitchCamera");
		Assert.Equal(new Vector3(0, 10.5f, -5), Camera.PositionOffset);
		Assert.NotNull(Find("ZoomInIcon"));

		Vector3 vecGoal = Camera.GetGoalPosition();
		Run("drag 72 -128");
		// The drag moves the camera against the pointer by 7 units per screen size. For x, 72 /
		// 720 = 0.1 gives -0.7. For z, -128 / 1280 = -0.1 gives +0.1 × 7 × 1280 / 720 ≈ 1.24.
		Assert.Equal(vecGoal + new Vector3(-0.7f, 0, 7 * 1280f / 720f * 0.1f), Camera.transform.position);
		Run("press Up", "wait 0.5");
		// While the drag is held, a press does not move the player, and the drop puts the camera
		// back at its goal.
		Assert.Equal(new IntVector2(0, 0), PlayerCtrl.m_vecTargetGridPosition);
		Run("drop");
		Assert.Equal(vecGoal, Camera.transform.position);
		Step("Up");
		Assert.Equal(new IntVector2(0, 1), PlayerCtrl.m_vecTargetGridPosition);
		// After the step the camera goal has followed the player by one unit along z.
		Assert.Equal(vecGoal + new Vector3(0, 0, 1), Camera.transform.position);
	}

	[Fact]
	public void GameMenuShowsHelpAndResetsOrLeavesTheStage()
	{
		Play(0);
		Run("click MenuOpen");
		Assert.NotNull(Find("ClickMenuReset"));
		Assert.True(Object.FindObjectOfType<AdMobBanner>().m_bShown);
		Run("click ClickMenuHelp");
		Assert.NotNull(Find("HelpPage0"));
		Run("click ClickHelp");
		Assert.Null(Find("HelpPage0"));
		Assert.NotNull(Find("HelpPage1"));
		Run("click ClickHelp");
		Assert.Null(Find("UI_Help"));
		Run("click MenuClose");
		Assert.Null(Find("ClickMenuReset"));
		Assert.False(Object.FindObjectOfType<AdMobBanner>().m_bShown);

		Step("Up");
		Run("click MenuOpen", "click ClickMenuReset", "wait 2");
		Assert.Equal("Main", Scene);
		// Resetting reloads Main itself, recorded as the previous scene; the stage then takes 5.5
		// seconds before play resumes at the start.
		Assert.Equal("Main", SingletonMono<VariableManager>.instance.m_strPreviousSceneName);
		Run("wait 5.5");
		Assert.Equal(new IntVector2(0, 0), PlayerCtrl.m_vecTargetGridPosition);
		Run("click MenuOpen", "click ClickMenuBackSS", "wait 2");
		Assert.Equal("StageSelect", Scene);
	}

	[Fact]
	public void EveryShippedStageLoadsAndIsValid()
	{
		for (int nStageID = 0; nStageID < Stage.STAGE_NUMBER; nStageID++)
		{
			StageData data = Stage.GetStageData(nStageID);
			Assert.True(data != null && data.IsValid(), "stage " + nStageID);
		}
	}
}

/*
 * Tests single components and static helpers apart from the full play flow. Most tests reset the
 * engine host on their own folder, build only the objects they need and advance time with Frames.
 * The arrangement test launches the game only to reach the Main scene's Stage and its cube prefab.
 * StageData instances come from tile tuples through Data.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>The components, the stage data rules, the arrangement and the constant and stage helpers.</summary>
public class RulesTests : GameTest
{
	/// <summary>
	/// Runs nCount engine frames directly, with no command and no simulated wait.
	/// </summary>
	private static void Frames(int nCount)
	{
		for (int i = 0; i < nCount; i++)
		{
			EngineHost.RunFrame();
		}
	}

	/// <summary>
	/// Each (kind, x, y) tuple becomes one arrangement, added in the given order.
	/// </summary>
	private static StageData Data(params (StageData.E_KIND, int, int)[] arTile)
	{
		StageData data = ScriptableObject.CreateInstance<StageData>();
		foreach ((StageData.E_KIND eKind, int x, int y) in arTile)
		{
			data.AddData(new StageData.Arrangement { eKind = eKind, gridPosition = new IntVector2(x, y) });
		}
		return data;
	}

	[Fact]
	public void AroundCameraClampsItsElevationWrapsItsHeadingAndResets()
	{
		EngineHost.Reset(m_strFolder);
		Transform target = new GameObject("Target").transform;
		GameObject goCamera = new GameObject("Camera");
		// The object stays inactive while followObject and initAngleXZ are set, so the component
		// wakes with them in place.
		goCamera.SetActive(false);
		AroundCamera around = goCamera.AddComponent<AroundCamera>();
		around.followObject = target;
		around.initAngleXZ = 10;
		goCamera.SetActive(true);
		CrossPlatformInputManager.SetAxis("Mouse X", 200);
		CrossPlatformInputManager.SetAxis("Mouse Y", -100);
		Frames(1);
		CrossPlatformInputManager.SetAxis("Mouse X", 0);
		CrossPlatformInputManager.SetAxis("Mouse Y", 0);
		Assert.Equal(30, around.angleY);
		Assert.Equal(50, around.angleXZ, 3);
		Assert.Equal(3, (goCamera.transform.position - target.position).magnitude, 3);
		// forceDefault sends the angles back to initAngleXZ and zero on the next frame.
		around.forceDefault = true;
		Frames(1);
		Assert.Equal(10, around.angleXZ);
		Assert.Equal(0, around.angleY);
	}

	[Fact]
	public void RotatorSpinsAndInputDragMeasuresFromThePress()
	{
		EngineHost.Reset(m_strFolder);
		// At 30 frames per second, 30 frames make one second, so a speed of 90 turns the object 90
		// degrees about y.
		Application.targetFrameRate = 30;
		Rotator rotator = new GameObject("Key").AddComponent<Rotator>();
		rotator.fSpeed = 90;
		Frames(30);
		Assert.True(rotator.transform.rotation == Quaternion.Euler(0, 90, 0));

		InputDrag drag = new GameObject("InputDrag").AddComponent<InputDrag>();
		// With m_bUseX off, the x delta reads 0 though the pointer moved 40; the y delta is 70 -
		// 10 = 60, and it reads 0 after release.
		drag.m_bUseX = false;
		drag.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(10, 10) });
		drag.OnDrag(new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(50, 70) });
		Assert.True(drag.IsDragging());
		Assert.Equal(0, drag.GetDeltaXfromStart());
		Assert.Equal(60, drag.GetDeltaYfromStart());
		drag.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(50, 70) });
		Assert.False(drag.IsDragging());
		Assert.Equal(0, drag.GetDeltaYfromStart());
	}

	[Fact]
	public void StageDataIsValidWithOneStartOneGoalAndNoSharedCell()
	{
		// An INVALID tile is ignored and FIX_START counts as a start; the failing cases are a
		// shared cell, two starts and no goal.
		Assert.True(Data((StageData.E_KIND.FIX_START, 0, 0), (StageData.E_KIND.GOAL, 0, 1), (StageData.E_KIND.INVALID, 0, 2)).IsValid());
		Assert.False(Data((StageData.E_KIND.START, 0, 0), (StageData.E_KIND.GOAL, 0, 0)).IsValid());
		Assert.False(Data((StageData.E_KIND.START, 0, 0), (StageData.E_KIND.START, 0, 1), (StageData.E_KIND.GOAL, 0, 2)).IsValid());
		Assert.False(Data((StageData.E_KIND.START, 0, 0), (StageData.E_KIND.FLOOR, 0, 1)).IsValid());
		Assert.True(StageData.IsFix(StageData.E_KIND.FIX_KEY_FLOOR));
		Assert.False(StageData.IsFix(StageData.E_KIND.INVALID));
	}

	[Fact]
	public void ArrangementBuildsOneCubePerTileWithItsKeyGoalAndMaterial()
	{
		Launch("wait 2.5");
		SceneManager.LoadScene("Main");
		Frames(2);
		Stage stage = Object.FindObjectOfType<Stage>();
		// The private prefab field is read by reflection, so the cubes built here match the
		// stage's own.
		StageCube prefab = (StageCube)typeof(Stage).GetField("m_PrefabStageCube", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(stage);
		StageData data = Data((StageData.E_KIND.FLOOR, 0, 0), (StageData.E_KIND.FIX_KEY_FLOOR, 1, 0), (StageData.E_KIND.FIX_GOAL, 2, -3));
		var listCube = ArrangementUtility.Load(data, prefab.gameObject, stage.transform);
		Assert.Equal(3, listCube.Count);
		// Grid (2, -3) is placed at x 2, z -3 with height 0, under the given parent.
		Assert.Equal(new Vector3(2, 0, -3), listCube[2].transform.position);
		Assert.Equal(stage.transform, listCube[2].transform.parent);
		Assert.Equal(StageCube.E_MATERIAL_KIND.NORMAL, listCube[0].GetMaterialKind());
		Assert.False(listCube[0].IsExistKey());
		Assert.True(listCube[1].IsExistKey());
		Assert.Equal("Fix", listCube[1].GetComponent<Renderer>().material.name);
		Assert.True(listCube[2].IsExistGoalFX());
		ArrangementUtility.DeleteUnits(listCube);
		// The check waits one frame, since destroyed objects compare equal to null only after the
		// frame ends.
		Frames(1);
		Assert.True(listCube.TrueForAll(cube => cube == null));
	}

	[Fact]
	public void ConstantsAndStageHelpersAnswerOutOfRangeQuietly()
	{
		Assert.Equal((Color)new Color32(100, 100, 100, 255), ConstColor.Get(ConstColor.E_COLOR.DISABLE_BUTTON_TEXT));
		Assert.Equal(Color.white, ConstColor.Get(ConstColor.E_COLOR.NUM));
		Assert.Equal("Joker", ConstString.Get(ConstString.E_STRING.JOKER));
		Assert.Equal("", ConstString.Get(ConstString.E_STRING.INVALID));
		Assert.Equal(new Vector3(2, 1, 3), Stage.GridToPosition(new IntVector2(2, 3), 1));
		// x 2.6 rounds to 3 and z -1.4 to -1, and the height is ignored. In GridToPosition above,
		// the second argument gives y.
		Assert.Equal(new IntVector2(3, -1), Stage.PositionToGrid(new Vector3(2.6f, 5, -1.4f)));
		Assert.False(Stage.IsValidStageID(-1));
		// Valid IDs run from 0 to 59, a stage's name is its ID plus one, and an ID out of range
		// gives no data.
		Assert.True(Stage.IsValidStageID(59));
		Assert.False(Stage.IsValidStageID(60));
		Assert.Equal("Stage60", Stage.GetStageName(59));
		Assert.Null(Stage.GetStageData(60));
	}
}

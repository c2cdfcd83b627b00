/*
 * Runs one play of a stage as a state machine driven from Update. INITIALIZE loads the stage and
 * places the player, START runs the fade, optional tutorial and countdown, and MAIN handles camera
 * dragging. After each player move, OnPlayerGridMoveEnd can switch to FALL, which leads to
 * GAME_OVER, or to CLEAR; both lead to END, which saves, unloads audio and loads the next scene.
 * Writing STATE raises m_bFirst and reading FIRST clears it, so each state's setup starts only on
 * the first Update after entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{    
	void UpdateClear(){
		if(FIRST){
			SaveClearData();
			SetResultDataInClear();
			StartCoroutine("ClearAnime");
		}
	}
	void SetResultDataInClear(){
		// Writes the stage id and outcome into VariableManager's shared result data, which Start
		// clears at the beginning of each play.
		ResultControl.ResultData data = SingletonMono<VariableManager>.instance.resultData;
		data.nID = SingletonMono<VariableManager>.instance.m_nStageID;
		data.bClear = true;
		AnalyticsUtility.CustomEvent("[GameController] GameClear", "ID", Stage.GetStageName(data.nID));
	}
	void SaveClearData(){
		SD_GameLog sdGameLog = SingletonMono<SaveDataManager>.instance.GAME_LOG;
		SD_GameLog.StageRecord record = sdGameLog.GetStageRecord(SingletonMono<VariableManager>.instance.m_nStageID);
		// Only ever raises the flag, so an already cleared stage keeps its record; the log is
		// saved either way.
		if(record.CLEARED == false){
			record.CLEARED = true;
		}
		sdGameLog.Save();
	}
	IEnumerator ClearAnime(){
		SingletonMono<VoiceManger>.instance.Play(SoundIDs.E_VOICE.GOAL);
		StageCube sc = m_Stage.GetGoalAddData().m_StageCube;
		if(sc != null){
			sc.VanishGoalFX();
		}
		// The model is turned to face DOWN; from UP it faces RIGHT for one frame first, sides turn
		// directly, and DOWN needs no change.
		switch(m_PlayerController.GetDirection()){
		case PlayerController.E_MODEL_DIRECTION.UP:
			m_PlayerController.ForceModelDirection(PlayerController.E_MODEL_DIRECTION.RIGHT);
			yield return 0;
			m_PlayerController.ForceModelDirection(PlayerController.E_MODEL_DIRECTION.DOWN);
			break;
		case PlayerController.E_MODEL_DIRECTION.LEFT:
		case PlayerController.E_MODEL_DIRECTION.RIGHT:
			m_PlayerController.ForceModelDirection(PlayerController.E_MODEL_DIRECTION.DOWN);
			break;
		case PlayerController.E_MODEL_DIRECTION.DOWN:
			break;
		}
		// Selects the zoom preset (30° pitch, lower offset) directly, without the MAIN check that
		// SwitchCamera applies.
		m_eGameCamera = E_GAME_CAMERA.ZOOM;
		UpdateCamera();
		SingletonMono<VoiceManger>.instance.Load(SoundIDs.E_VOICE.CLEARED);
		yield return new WaitForSeconds(2);
		SingletonMono<VoiceManger>.instance.Play(SoundIDs.E_VOICE.CLEARED);
		m_PlayerController.ForceSalute();
		yield return new WaitForSeconds(1);
		m_UIs.m_UI_ShowResult.gameObject.SetActive(true);
		m_UIs.m_UI_ShowResult.SetText(EX_string.Colored("Clear", Color.blue, true));
		yield return new WaitForSeconds(2);
		// After about one frame plus 2 s, 1 s and 2 s of waits, END is entered with RESULT.
		m_eEndKind = E_END_KIND.RESULT;
		STATE = E_STATE.END;
	}
	void UpdateEnd(){
		if(FIRST){
			StartCoroutine("EndAnime");
		}
	}
	IEnumerator EndAnime(){
		SingletonMono<SaveDataManager>.instance.USER.Save();
		SingletonMono<BGMManager>.instance.UnloadAll(false);
		SingletonMono<VoiceManger>.instance.UnLoadAll();
		// UnloadUnusedAssets runs one frame after the save and audio unloads.
		yield return 0;
		Resources.UnloadUnusedAssets();
		if(UI_Fade.instance != null){
			// Fades from transparent to opaque white over 1.5 s and waits it out before the scene
			// switch.
			UI_Fade.instance.FADE_COLOR = EX_Color.ChangeAlpha(Color.white, 0f);
			UI_Fade.instance.SetImage(true);
			UI_Fade.instance.FadeAlpha(1, 1.5f);
			yield return new WaitForSeconds(1.5f);
		}
		// Preset to Result, so an INVALID or unknown end kind logs an error but still loads
		// Result.
		string strNextScene = "Result";
		switch(m_eEndKind){
		case E_END_KIND.RESET:
			strNextScene = "Main";
			break;
		case E_END_KIND.RESULT:
			strNextScene = "Result";
			break;
		case E_END_KIND.STAGE_SELECT:
			strNextScene = "StageSelect";
			break;
		default:
			Debug.LogError(m_eEndKind + "は無効");
			break;
		}
		Utility.LoadScene(strNextScene);
	}
	void UpdateFall(){
		if(FIRST){
			m_PlayerController.ForceFall();
			StartCoroutine("FallWait");
		}
	}
	IEnumerator FallWait(){
		// Waits 2 s, then ramps the follow camera's moveSpeed from 5 to 0 over 1.5 s; at 0.75 s
		// the rate is 0.5 and moveSpeed is 2.5. The loop yields before each check and sets exactly
		// 0 on exit.
		yield return new WaitForSeconds(2);
		float fTime = 0;
		while(true){
			yield return 0;
			if(fTime >= 1.5f){
				m_FollowCamera.moveSpeed = 0;
				break;
			}
			fTime += Time.deltaTime;
			float fRate = fTime / 1.5f;
			m_FollowCamera.moveSpeed = Mathf.Lerp(5, 0, fRate);
		}
		STATE = E_STATE.GAME_OVER;
	}
	void UpdateGameOver(){
		if(FIRST){
			SetResultDataInGameOver();
			StartCoroutine("GameOverAnime");
		}
	}
	void SetResultDataInGameOver(){
		ResultControl.ResultData data = SingletonMono<VariableManager>.instance.resultData;
		data.nID = SingletonMono<VariableManager>.instance.m_nStageID;
		data.bClear = false;
		AnalyticsUtility.CustomEvent("[GameController] GameOver", "ID", Stage.GetStageName(data.nID));
	}
	IEnumerator GameOverAnime(){
		m_UIs.m_UI_ShowResult.gameObject.SetActive(true);
		m_UIs.m_UI_ShowResult.SetText(EX_string.Colored("GameOver", Color.red, true));
		yield return new WaitForSeconds(2);
		m_eEndKind = E_END_KIND.RESULT;
		STATE = E_STATE.END;
	}

	#region INITIALIZE
	void UpdateInitialize(){
		if(FIRST){
			m_UIs.ActivateAll(false);
			// Syncs the menu toggle with the saved continuous-input setting.
			m_UIs.m_UI_GameMenu.SetChangeContinuousInputButton(SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON);
			int id = SingletonMono<VariableManager>.instance.m_nStageID;
			// Records this stage as the last one played and saves at once.
			SingletonMono<SaveDataManager>.instance.USER.LAST_PLAY_STAGE_ID = id;
			SingletonMono<SaveDataManager>.instance.USER.Save();
			StageData stageData = Stage.GetStageData(id);
			// On missing data only an error is logged; Load still runs on whatever data m_Stage
			// already holds.
			if(stageData == null){
				Debug.LogError("ステージデータの読み込みに失敗 " + id);
			}else{
				m_Stage.SetStageData(stageData);
			}
			m_Stage.Load();
			if(m_Stage.AllKeyNum() > 0){
				//ゴールにエフェクトをパワーアップ
				//ステージ攻略にはキーが必須なので、先にゴールチラ見しないようにする演出的な意味で使うエフェクト
				m_Stage.GetGoalAddData().m_StageCube.PowerGoalFX(false);
			}
			// Marking the start cell on means that moving back onto it, if its kind is not fixed,
			// later sends OnPlayerGridMoveEnd to FALL.
			m_Stage.GetStartAddData().SetOn();
			m_PlayerController.SetGrid(m_Stage.GetStartData().gridPosition);
			m_FollowCamera.ForceGoalPosition();
			STATE = E_STATE.START;
		}
	}
	#endregion INITIALIZE

	#region START
	void UpdateStart(){
		if(FIRST){
			StartCoroutine("StartAnime");
		}
	}

	/// <summary>
	/// Set by the STATE setter and cleared by the FIRST getter; true only between a state change
	/// and the next read of FIRST.
	/// </summary>
	[SerializeField]
	bool m_bFirst;

	IEnumerator StartAnime(){
		if(UI_Fade.instance != null){//試験時はnull
			// Fades down to alpha 0.2 over 1.5 s, then hides the fade image.
			UI_Fade.instance.FadeAlpha(0.2f, 1.5f);
			yield return new WaitForSeconds(1.5f);
			UI_Fade.instance.SetImage(false);
		}
		// IsTutorial tests the same two conditions as TutorialAnime, so the tutorial coroutine
		// starts only when at least one help page will show.
		if(IsTutorial()){
			yield return StartCoroutine("TutorialAnime");
		}
		yield return StartCoroutine("StartCountDownAnime");
		m_UIs.m_UI_Input.gameObject.SetActive(true);
		STATE = E_STATE.MAIN;
	}
	bool IsTutorial(){
		SD_GameLog sdGameLog = SingletonMono<SaveDataManager>.instance.GAME_LOG;
		bool bIsTutorial = false;
		if(sdGameLog.TUTORIAL_GOAL){
			bIsTutorial = true;
		}
		if(sdGameLog.TUTORIAL_KEY && m_Stage.AllKeyNum() > 0){
			bIsTutorial = true;
		}
		return bIsTutorial;
	}
	IEnumerator TutorialAnime(){
		SD_GameLog sdGameLog = SingletonMono<SaveDataManager>.instance.GAME_LOG;
		bool bSaveLog = false;
		if(sdGameLog.TUTORIAL_GOAL){
			m_UIs.m_UI_Help.gameObject.SetActive(true);
			m_UIs.m_UI_Help.SetIndex(0);
			// Waits until the help panel is deactivated; during START, ClickHelp does this on any
			// click.
			while(m_UIs.m_UI_Help.gameObject.activeSelf){
				yield return 0;
			}
			sdGameLog.TUTORIAL_GOAL = false;
			bSaveLog = true;
		}
		// The key page shows only on stages with keys, so the key flag stays set until such a
		// stage is played.
		if(sdGameLog.TUTORIAL_KEY && m_Stage.AllKeyNum() > 0){
			m_UIs.m_UI_Help.gameObject.SetActive(true);
			m_UIs.m_UI_Help.SetIndex(1);
			while(m_UIs.m_UI_Help.gameObject.activeSelf){
				yield return 0;
			}
			sdGameLog.TUTORIAL_KEY = false;
			bSaveLog = true;
		}
		// The log is written once, after both pages, and only if a flag changed.
		if(bSaveLog){
			sdGameLog.Save();
		}
	}
	IEnumerator StartCountDownAnime(){
		SingletonMono<VoiceManger>.instance.Play(SoundIDs.E_VOICE.COUNT_DOWN_321);
		m_UIs.m_UI_CountDown.gameObject.SetActive(true);
		m_UIs.m_UI_CountDown.SetText(string.Empty);
		// Shows 3, 2 and 1 for one second each, then Start at size 150 for one more second: four
		// seconds in all.
		int nCounter = 3;
		while(nCounter > 0){
			m_UIs.m_UI_CountDown.SetCount(nCounter);
			yield return new WaitForSeconds(1);
			--nCounter;
		}
		SingletonMono<VoiceManger>.instance.Play(SoundIDs.E_VOICE.START);
		m_UIs.m_UI_CountDown.SetSize(150);
		m_UIs.m_UI_CountDown.SetText("Start");
		yield return new WaitForSeconds(1);
		m_UIs.m_UI_CountDown.gameObject.SetActive(false);
	}
	#endregion START

	[SerializeField]
	E_END_KIND m_eEndKind = E_END_KIND.INVALID;
	[SerializeField]
	E_STATE m_eState = E_STATE.INVALID;
	E_STATE STATE{
		get{return m_eState;}
		// Every assignment, even of the current state, re-arms that state's first-frame work.
		set{m_eState = value; m_bFirst = true;}
	}
	/// <summary>
	/// Reading FIRST consumes the flag, so only one read per state entry returns true; any further
	/// read in the same state would take it from the handler.
	/// </summary>
	bool FIRST{
		get{
			bool bFirst = m_bFirst;
			m_bFirst = false;
			return bFirst;
		}
	}
	/// <summary>
	/// Shows an opaque white fade image, which StartAnime later fades down. It also clears the
	/// previous result data, puts the player in wait and starts the BGM before entering INITIALIZE.
	/// </summary>
	void Start () {
		if(UI_Fade.instance != null){
			UI_Fade.instance.FADE_COLOR = Color.white;
			UI_Fade.instance.SetImage(true);
		}
		SingletonMono<VariableManager>.instance.resultData.Clear();
		m_PlayerController.ForceWait();
		SingletonMono<BGMManager>.instance.Play(SoundIDs.E_BGM.KOUCHA_NO_JIKAN, 1f, 1f, 1f);
		STATE = E_STATE.INITIALIZE;
	}

	void Update () {
		switch(STATE){
		case E_STATE.INITIALIZE:
			UpdateInitialize();
			break;
		case E_STATE.START:
			UpdateStart();
			break;
		case E_STATE.MAIN:
			if(FIRST){
				m_PlayerController.ForceIdle();
			}
			UpdateDragCamera();
			break;
		case E_STATE.FALL:
			UpdateFall();
			break;
		case E_STATE.GAME_OVER:
			UpdateGameOver();
			break;
		case E_STATE.CLEAR:
			UpdateClear();
			break;
		case E_STATE.END:
			UpdateEnd();
			break;
		// INVALID and NUM land here and log an error every frame.
		default:
			Debug.LogError(STATE + "は無効");
			break;
		}
	}
	/// <summary>
	/// A drag start turns off camera following and player input, and release turns them back on.
	/// While dragging, the camera's x and z are the goal position plus an offset opposite to the
	/// drag: a drag across the full screen width moves it 7 units, so dragging right by half the
	/// width gives fX = -3.5. Screen y maps to world z, scaled by EX_Screen.GetScreenRatio. The
	/// first drag frame only sets the flags.
	/// </summary>
	void UpdateDragCamera(){
		if(m_bDragCamera){
			if(!m_UIs.m_UI_Input.GetInputDrag().IsDragging()){
				m_bDragCamera = false;
				m_FollowCamera.isFollow = true;
				m_PlayerController.m_bInput = true;
			}else{
				float fDeltaX = m_UIs.m_UI_Input.GetInputDrag().GetDeltaXfromStart();
				float fDeltaY = m_UIs.m_UI_Input.GetInputDrag().GetDeltaYfromStart();
				float fX = 7 * (-fDeltaX / Screen.width);
				float fZ = 7 * EX_Screen.GetScreenRatio() * (-fDeltaY / Screen.height);
				EX_Transform.SetPositionX(m_FollowCamera.transform, fX + m_FollowCamera.GetGoalPosition().x);
				EX_Transform.SetPositionZ(m_FollowCamera.transform, fZ + m_FollowCamera.GetGoalPosition().z);
			}
		}else{
			if(m_UIs.m_UI_Input.GetInputDrag().IsDragging()){
				m_bDragCamera = true;
				m_FollowCamera.isFollow = false;
				m_PlayerController.m_bInput = false;
			}
		}
	}

	#region MENU_CONTROL
	public enum E_END_KIND{
		INVALID = -1,
		RESET = 0,
		RESULT,
		STAGE_SELECT,
		NUM
	}
	public enum E_STATE{
		INVALID = -1,
		INITIALIZE = 0,
		START,
		MAIN,
		FALL,
		GAME_OVER,
		CLEAR,
		END,
		NUM
	}
	#endregion MENU_CONTROL

	#region CAMERA_CONTROL
	/// <summary>
	/// NUM is the mode count used by SwitchCamera's modulo, and each mode's value indexes the two
	/// preset arrays below, which therefore need NUM entries.
	/// </summary>
	public enum E_GAME_CAMERA{
		NORMAL = 0,
		ZOOM,
		NUM
	}
	public UIs m_UIs;
	public Stage m_Stage;
	//PlayerControllerはステージ依存、つまり動的なので、
	//まるで静的なように扱われるゲームコントローラーとは分けて管理した方がよい
	public PlayerController m_PlayerController;
	public FollowCamera m_FollowCamera;


	[SerializeField]
	E_GAME_CAMERA m_eGameCamera;
	/// <summary>
	/// NORMAL (index 0) looks down at 70° from 10.5 up and 5 back; ZOOM (index 1) looks down at 30°
	/// from 2.5 up and 5 back.
	/// </summary>
	float[] m_arfCameraRotXs = new float[]{70, 30};
	Vector3[] m_arvecCameraOffsets = new Vector3[]{
		new Vector3(0, 10.5f, -5),
		new Vector3(0, 2.5f, -5)};

	public void SwitchCamera(){
		if(STATE != E_STATE.MAIN){
			return;
		}
		// Cycles NORMAL, ZOOM, NORMAL: from ZOOM, (1 + 1) % 2 = 0.
		m_eGameCamera = (E_GAME_CAMERA)(((int)m_eGameCamera + 1) % (int)E_GAME_CAMERA.NUM);
		UpdateCamera();
	}	

	void UpdateCamera(){
		//アイコンの切り替え
		//アイコンは逆なのが直感的だと思うので
		bool bChangeCamera = false;
		switch(m_eGameCamera){
		case E_GAME_CAMERA.NORMAL:
			m_UIs.m_UI_Input.SetZoomIcon(true);
			bChangeCamera = true;
			break;
		case E_GAME_CAMERA.ZOOM:
			m_UIs.m_UI_Input.SetZoomIcon(false);
			bChangeCamera = true;
			break;
		default:
			Debug.LogError(m_eGameCamera + "は無効");
			break;
		}
		if(bChangeCamera){
			int index = (int)m_eGameCamera;
			// Only the x rotation is set, so yaw and roll stay 0 in both modes.
			m_FollowCamera.goalQuaternion = Quaternion.Euler(m_arfCameraRotXs[index], 0, 0);
			m_FollowCamera.PositionOffset = m_arvecCameraOffsets[index];
		}
	}
	#endregion CAMERA_CONTROL

	#region CAMERA_DRAG
	[SerializeField]
	bool m_bDragCamera;
	#endregion CAMERA_DRAG

	#region SCREEN_SHOT
	[SerializeField]
	bool m_bScreenShoting;
	/// <summary>
	/// Allowed only in MAIN and one capture at a time; player input stays off until ScreenShotProc
	/// restores both flags at its end.
	/// </summary>
	public void ClickScreenShot(){
		if(STATE != E_STATE.MAIN){
			return;
		}
		if(m_bScreenShoting){
			return;
		}
		m_bScreenShoting = true;
		m_PlayerController.m_bInput = false;
		StartCoroutine("ScreenShotProc");
	}
	IEnumerator ScreenShotProc(){
		// Outside PLAY mode the coroutine only restores the flags.
		if(SingletonMono<VariableManager>.instance.m_eMode == VariableManager.E_MODE.PLAY){
			SingletonMono<SE2DManager>.instance.Play(SoundIDs.E_SE2D.CAMERA, 1.0f);
			string strSSPath = ScreenShot.GetTemporaryFilePath(Defines.FileName.GAME_SS);
			// The old file is deleted first, so the existence check below depends on this capture.
			ScreenShot.DeleteFile(strSSPath);
			yield return StartCoroutine(ScreenShot.TakeAndSave(strSSPath));
			yield return new WaitForSeconds(0.5f);//androidは0.5より少ないと即ページ遷移するのでちょっと待たないと真っ白な画像になる事がある
			// Sharing needs both the saved file and the storage write permission; if either is
			// missing, nothing is shown or shared.
			if(ScreenShot.IsExistFile(strSSPath) && AndroidUtility.Permission.Check("android.permission.WRITE_EXTERNAL_STORAGE")){
				Texture2D tex = ScreenShot.LoadTexture(strSSPath);
				if(tex != null){
					//演出
					if(UI_Fade.instance != null){
						// Flash: fade to opaque white over 0.2 s, then show the capture at the
						// centre and fade back while it shrinks from scale 1 to 0.8 over 0.2 s.
						UI_Fade.instance.FADE_COLOR = EX_Color.ChangeAlpha(Color.white, 0f);
						UI_Fade.instance.SetImage(true);
						UI_Fade.instance.FadeAlpha(1, 0.2f);
						yield return new WaitForSeconds(0.2f);
					}
					m_UIs.m_UI_ScreenShot.gameObject.SetActive(true);
					m_UIs.m_UI_ScreenShot.SetImage(tex);
					m_UIs.m_UI_ScreenShot.SetLPos(Vector3.zero);
					{
						float fTime = 0;
						if(UI_Fade.instance != null){
							UI_Fade.instance.FADE_COLOR = Color.white;
							UI_Fade.instance.FadeAlpha(0, 0.2f);//完全に白い時しか消す処理走らん
						}
						while(true){
							float fRate = fTime / 0.2f;
							if(fRate >= 1.0f){
								break;
							}
							Vector3 vecScale = Vector3.one * (1.0f - fRate + fRate * 0.8f);
							m_UIs.m_UI_ScreenShot.SetScale(vecScale);
							fTime += Time.deltaTime;
							yield return 0;
						}
					}
					if(UI_Fade.instance != null){
						UI_Fade.instance.SetImage(false);
					}
					// After a 0.3 s hold, the capture shrinks from 0.8 to 0 over 0.5 s while
					// sliding from the screen centre to a tenth of the height below the bottom
					// edge. At rate 0.5 the scale is 0.4 and the point sits at 0.2 of the height.
					yield return new WaitForSeconds(0.3f);
					{
						float fTime = 0;
						while(true){
							float fRate = fTime / 0.5f;
							if(fRate >= 1.0f){
								break;
							}
							Vector3 vecScale = Vector3.one * ((1.0f - fRate) * 0.8f);
							m_UIs.m_UI_ScreenShot.SetScale(vecScale);
							float fWidth = Screen.width;
							float fHeight = Screen.height;
							Vector2 vecStartScr = new Vector2(fWidth / 2, fHeight / 2);
							Vector2 vecEndScr = new Vector2(fWidth / 2, -fHeight / 10);
							Vector2 vecScrPos = Vector2.Lerp(vecStartScr, vecEndScr, fRate);
							Vector2 vecLPos;
							RectTransformUtility.ScreenPointToLocalPointInRectangle(m_UIs.m_UI_ScreenShot.GetComponent<RectTransform>(), vecScrPos, null, out vecLPos);
							m_UIs.m_UI_ScreenShot.SetLPos(vecLPos);
							fTime += Time.deltaTime;
							yield return 0;
						}
					}
					m_UIs.m_UI_ScreenShot.gameObject.SetActive(false);
					yield return 0;
				}
				// Runs even when the texture failed to load, as long as the file exists. The text
				// names the application and current stage and is shared with the store link and
				// capture path.
				string strMessage = string.Empty;
				strMessage += ("『" + Defines.General.APPLICATION_NAME + "』の" + Stage.GetStageName(SingletonMono<VariableManager>.instance.m_nStageID) + "で遊んでいます。\n");
				strMessage += "\nDL：";
				SocialConnector.Share(strMessage, Defines.General.GetGooglePlayURL(), strSSPath);
			}
		}
		m_bScreenShoting = false;
		m_PlayerController.m_bInput = true;
	}
	#endregion SCREEN_SHOT

	#region GAME_MENU
	public AdMobBanner m_AdBanner;
	/// <summary>
	/// Open and close act only in MAIN and show or hide the ad banner together with the menu.
	/// </summary>
	public void MenuOpen(){
		if(STATE != E_STATE.MAIN){
			return;
		}
		SingletonMono<SE2DManager>.instance.Play(SoundIDs.E_SE2D.DECIDE, 1.0f);
		m_UIs.m_UI_GameMenu.gameObject.SetActive(true);	
		m_AdBanner.Show();
		AnalyticsUtility.CustomEvent("[GameController] MenuOpen");
	}
	public void MenuClose(){
		if(STATE != E_STATE.MAIN){
			return;
		}
		m_UIs.m_UI_GameMenu.gameObject.SetActive(false);
		m_AdBanner.Hide();
		AnalyticsUtility.CustomEvent("[GameController] MenuClose");
	}
	/// <summary>
	/// Opens help at its first page, with no state check.
	/// </summary>
	public void ClickMenuHelp(){
		m_UIs.m_UI_Help.gameObject.SetActive(true);
		m_UIs.m_UI_Help.SetFirst();
		AnalyticsUtility.CustomEvent("[GameController] ClickMenuHelp");
	}
	public void ClickHelp(){
		// In START (the tutorial) any click closes the panel and ends TutorialAnime's wait. In
		// MAIN it pages forward and closes after the last page.
		if(STATE == E_STATE.START){
			m_UIs.m_UI_Help.gameObject.SetActive(false);
		}else
		if(STATE == E_STATE.MAIN){
			if(m_UIs.m_UI_Help.IsLast()){
				m_UIs.m_UI_Help.gameObject.SetActive(false);
			}else{
				m_UIs.m_UI_Help.SetNext();
			}
		}else{
			Debug.LogError(STATE + "では押せないはず");
		}
	}
	public void ClickMenuChangeContinuousInput(){
		// Changes the in-memory setting and button only; the value reaches storage through a later
		// USER.Save, such as the one in EndAnime.
		SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON = !SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON;
		m_UIs.m_UI_GameMenu.SetChangeContinuousInputButton(SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON);
		AnalyticsUtility.CustomEvent("[GameController] ClickMenuChangeContinuousInput");
	}
	public void ClickMenuReset(){
		// Reset and back-to-stage-select skip the MAIN check and go straight to END, which loads
		// Main or StageSelect.
		m_eEndKind = E_END_KIND.RESET;
		STATE = E_STATE.END;
		AnalyticsUtility.CustomEvent("[GameController] ClickMenuReset");
	}
	public void ClickMenuBackSS(){
		m_eEndKind = E_END_KIND.STAGE_SELECT;
		STATE = E_STATE.END;
		AnalyticsUtility.CustomEvent("[GameController] ClickMenuBackSS");
	}
	#endregion GAME_MENU

	#region PLAYER_CONTROL
	/// <summary>
	/// The cell left behind drops its cube unless its kind is fixed; then the target decides the
	/// outcome. A missing arrangement, or a non-fixed target already marked on, switches to FALL.
	/// Otherwise the target is marked on and its kind is handled.
	/// </summary>
	public void OnPlayerGridMoveEnd(){
		print("OnPlayerGridMoveEnd:" + m_PlayerController.m_vecTargetGridPosition);
		StageData.Arrangement previousData = m_Stage.GetDataAt(m_PlayerController.m_vecPreviousGridPosition);
		if(StageData.IsFix(previousData.eKind)){
			print("dont drop cube at " + m_PlayerController.m_vecPreviousGridPosition);
		}else{
			print("drop cube at " + m_PlayerController.m_vecPreviousGridPosition);
			Stage.StageAddData previousAddData = m_Stage.GetAddDataAt(m_PlayerController.m_vecPreviousGridPosition);
			previousAddData.m_StageCube.Fall();
			// Clearing the reference leaves the cell with no cube object.
			previousAddData.m_StageCube = null;
		}
		StageData.Arrangement targetData = m_Stage.GetDataAt(m_PlayerController.m_vecTargetGridPosition);
		if(targetData == null){
			STATE = E_STATE.FALL;
			return;
		}
		Stage.StageAddData targetAddData = m_Stage.GetAddDataAt(m_PlayerController.m_vecTargetGridPosition);
		if(StageData.IsFix(targetData.eKind) == false && targetAddData.IsOn()){
			STATE = E_STATE.FALL;
			return;
		}
		targetAddData.SetOn();
		switch(targetData.eKind){
		case StageData.E_KIND.FLOOR:
		case StageData.E_KIND.FIX_FLOOR:
			break;
		case StageData.E_KIND.KEY_FLOOR:
		case StageData.E_KIND.FIX_KEY_FLOOR:
			targetAddData.m_StageCube.DeleteKey();
			// Taking the last key powers up the goal effect, which UpdateInitialize reduced on
			// stages with keys.
			if(!m_Stage.IsExistKey()){
				//鍵が無くなったが、ついてる場合（固定がfalseの場所）
				StageCube sc = m_Stage.GetGoalAddData().m_StageCube;
				if(sc != null){
					sc.PowerGoalFX(true);
				}
			}
			print("Key num: " + m_Stage.GotKeyNum() + "/" + m_Stage.AllKeyNum());
			break;
		case StageData.E_KIND.START:
		case StageData.E_KIND.FIX_START:
			break;
		case StageData.E_KIND.GOAL:
		case StageData.E_KIND.FIX_GOAL:
			print("Key num: " + m_Stage.GotKeyNum() + "/" + m_Stage.AllKeyNum());
			// Reaching the goal with keys left only plays the miss voice and play goes on; with
			// none left, the player waits and CLEAR begins.
			if(m_Stage.IsExistKey()){
				SingletonMono<VoiceManger>.instance.Play(SoundIDs.E_VOICE.MISS);
			}else{
				m_PlayerController.ForceWait();
				STATE = E_STATE.CLEAR;
			}
			break;
		default:
			Debug.LogError(targetData.eKind + "は無効");
			break;
		}
	}
	#endregion PLAYER_CONTROL

}

/*
 * Runs once at startup. It sets windowed mode and a 30 fps target, sets up the shared managers and
 * applies the saved sound switches, then moves to the Title scene after a short hold and counts
 * the play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitializeControl : SceneControl
{
	private const float WAIT_TIME = 2f;

	private float m_fEnterTime;

	private void Awake()
	{
		Screen.fullScreen = false;
		Application.targetFrameRate = 30;
	}

	//---------------------------------------------------------------------
	//! @brief 初期化
	//---------------------------------------------------------------------
	private IEnumerator Start()
	{
		m_fEnterTime = Time.realtimeSinceStartup;

		SingletonMono<InputManger>.instance.Setup();
		SingletonMono<VariableManager>.instance.Setup();
		// SaveDataManager is set up before the SoundValid calls below, because those calls read
		// its USER switches.
		SingletonMono<SaveDataManager>.instance.Setup();
		SingletonMono<SE2DManager>.instance.Setup();
		SingletonMono<VoiceManger>.instance.Setup();
		SingletonMono<BGMManager>.instance.Setup();
		SingletonMono<SE2DManager>.instance.SoundValid(SingletonMono<SaveDataManager>.instance.USER.SE_ON);
		SingletonMono<BGMManager>.instance.SoundValid(SingletonMono<SaveDataManager>.instance.USER.BGM_ON);
		SingletonMono<VoiceManger>.instance.SoundValid(SingletonMono<SaveDataManager>.instance.USER.VOICE_ON);

		// Waits until more than WAIT_TIME real seconds have passed since Start began, so the time
		// spent in the setups counts toward the hold.
		while (true)
		{
			if (Time.realtimeSinceStartup - m_fEnterTime > WAIT_TIME)
			{
				break;
			}
			yield return 0;
		}

		Utility.LoadScene("Title");

		SingletonMono<SaveDataManager>.instance.USER.IncrementPlayCount();
		SingletonMono<SaveDataManager>.instance.USER.Save();

		yield break;
	}

}

/*
 * Carries values between scenes on a singleton kept across loads: result data, stage ID, mode,
 * game mode and the previous scene name.
 */
using UnityEngine;

/// <summary>
/// シーン間で受け渡す値
/// </summary>
public class VariableManager : Manager<VariableManager>
{
	public enum E_MODE
	{
		PLAY,

		/// <summary>
		/// NUM equals the number of members before it.
		/// </summary>
		NUM,
	}

	public enum E_GAME_MODE
	{
		NORMAL,

		NUM,
	}

	public ResultControl.ResultData resultData = new ResultControl.ResultData();

	public int m_nStageID;

	public E_MODE m_eMode = E_MODE.PLAY;

	public E_GAME_MODE m_eGameMode = E_GAME_MODE.NORMAL;

	// Utility.LoadScene が書き込む、直前のシーン名
	public string m_strPreviousSceneName = string.Empty;

	public void ResetDefaultGameMode()
	{
		m_eGameMode = E_GAME_MODE.NORMAL;
	}
}

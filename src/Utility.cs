/*
 * Loads a scene after recording the one being left in VariableManager.m_strPreviousSceneName,
 * creating the manager if none exists.
 */
using UnityEngine.SceneManagement;

public static class Utility
{
	/// <summary>
	/// 今のシーン名を VariableManager に残してからシーンを読み込む
	/// </summary>
	public static void LoadScene(string strSceneName)
	{
		SingletonMono<VariableManager>.instance.m_strPreviousSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadScene(strSceneName);
	}
}

using UnityEngine;

public static class EX_Screen
{
	/// <summary>
	/// 画面の縦横比（高さ / 幅）
	/// </summary>
	public static float GetScreenRatio()
	{
		return (float)Screen.height / Screen.width;
	}
}

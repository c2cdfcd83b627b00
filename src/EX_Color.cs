/*
 * Extension that returns a copy of a Color with only its alpha replaced.
 */
using UnityEngine;

public static class EX_Color
{
	/// <summary>
	/// アルファだけ変えた色を返す
	/// </summary>
	public static Color ChangeAlpha(this Color color, float fAlpha)
	{
		color.a = fAlpha;
		return color;
	}
}

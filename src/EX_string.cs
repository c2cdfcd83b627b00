/*
 * String extensions: Colored and Sized wrap the text in rich-text tags only when bValid is true,
 * and Left truncates.
 */
using UnityEngine;

/// <summary>
/// string の拡張。Colored と Sized はリッチテキストのタグで囲む
/// </summary>
public static class EX_string
{
	public static string Colored(this string str, Color color, bool bValid)
	{
		if (!bValid)
		{
			return str;
		}
		// ToHtmlStringRGBA omits the '#', e.g. red gives "<color=#FF0000FF>text</color>".
		return "<color=#" + ColorUtility.ToHtmlStringRGBA(color) + ">" + str + "</color>";
	}

	public static string Sized(this string str, int nSize, bool bValid)
	{
		if (!bValid)
		{
			return str;
		}
		return "<size=" + nSize + ">" + str + "</size>";
	}

	/// <summary>
	/// 先頭から nLength 文字（短ければ全体）
	/// </summary>
	public static string Left(this string str, int nLength)
	{
		// Example: "abcdef".Left(3) is "abc", while "ab".Left(3) returns "ab" unchanged.
		if (str.Length <= nLength)
		{
			return str;
		}
		return str.Substring(0, nLength);
	}
}

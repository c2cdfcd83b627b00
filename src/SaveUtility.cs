/*
 * Wraps PlayerPrefs, giving each read a default for an absent key and storing bools as the ints 1
 * and 0. Save writes pending changes to storage.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs への保存。bool は int の 1/0 で保存する
/// </summary>
public static class SaveUtility
{
	public static bool HasKey(string strKey)
	{
		return PlayerPrefs.HasKey(strKey);
	}

	public static int GetInt(string strKey, int nDefault)
	{
		return PlayerPrefs.GetInt(strKey, nDefault);
	}

	public static void SetInt(string strKey, int nValue)
	{
		PlayerPrefs.SetInt(strKey, nValue);
	}

	public static string GetString(string strKey, string strDefault)
	{
		return PlayerPrefs.GetString(strKey, strDefault);
	}

	public static void SetString(string strKey, string strValue)
	{
		PlayerPrefs.SetString(strKey, strValue);
	}

	public static bool GetBool(string strKey, bool bDefault)
	{
		// Any stored nonzero int reads as true; the default is mapped to 1 or 0 first, so a
		// missing key returns bDefault.
		return PlayerPrefs.GetInt(strKey, bDefault ? 1 : 0) != 0;
	}

	public static void SetBool(string strKey, bool bValue)
	{
		PlayerPrefs.SetInt(strKey, bValue ? 1 : 0);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	public static void DeleteAll()
	{
		// Removes all PlayerPrefs keys at once.
		PlayerPrefs.DeleteAll();
	}
}

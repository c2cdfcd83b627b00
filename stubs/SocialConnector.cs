// Stand-in for the SocialConnector plugin, which opens the OS share sheet. It is not the project's
// own code, and the share sheet is not rebuilt: Share only prints what would be shared.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string strText, string strURL)
	{
		Debug.Log("[SocialConnector] Share text=\"" + strText + "\" url=" + strURL);
	}

	public static void Share(string strText, string strURL, string strImagePath)
	{
		Debug.Log("[SocialConnector] Share text=\"" + strText + "\" url=" + strURL + " image=" + strImagePath + (File.Exists(strImagePath) ? " (exists)" : " (missing)"));
	}
}

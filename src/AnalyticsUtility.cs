/*
 * Sends Unity Analytics custom events: one overload with an empty data dictionary, the other with
 * a single key and value.
 */
using System.Collections.Generic;

public static class AnalyticsUtility
{
	public static void CustomEvent(string strName)
	{
		UnityEngine.Analytics.Analytics.CustomEvent(strName, new Dictionary<string, object>());
	}

	public static void CustomEvent(string strName, string strKey, object value)
	{
		Dictionary<string, object> dicData = new Dictionary<string, object>();
		dicData.Add(strKey, value);
		UnityEngine.Analytics.Analytics.CustomEvent(strName, dicData);
	}
}

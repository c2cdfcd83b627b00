/*
 * Handles the main menu buttons; each one loads its target scene and then logs a named analytics
 * event.
 */
using UnityEngine;

public class MenuControl : SceneControl
{
	public UI_MainMenu m_UI_MainMenu;

	public void ClickStageSelect()
	{
		Utility.LoadScene("StageSelect");

		AnalyticsUtility.CustomEvent("[MenuControl] ClickStageSelect");
	}

	public void ClickExplain()
	{
		Utility.LoadScene("Explain");

		AnalyticsUtility.CustomEvent("[MenuControl] ClickExplain");
	}

	public void ClickConfig()
	{
		Utility.LoadScene("Config");

		AnalyticsUtility.CustomEvent("[MenuControl] ClickConfig");
	}

}

/*
 * Runs the stage select screen as pages of STAGES_PER_PAGE buttons over the STAGE_NUMBER stages.
 * Start opens the page that holds the last played stage. UpdatePage relabels the buttons with
 * one-based stage numbers and their cleared state, and Prev and Next wrap around the six pages. A
 * click turns the page and slot into a stage id for the Main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageSelectControl : SceneControl
{
	public const int STAGES_PER_PAGE = 10;

	[SerializeField]
	private int m_nPage;

	public UI_StageSelect m_UI_StageSelect;

	private IEnumerator Start()
	{
		if (!SingletonMono<BGMManager>.instance.IsPlaying(SoundIDs.E_BGM.HIDAMARI))
		{
			SingletonMono<BGMManager>.instance.Play(SoundIDs.E_BGM.HIDAMARI, 0.5f, 1f, 1f);
		}
		
		// Resets the game-mode defaults first and then sets NORMAL, so NORMAL is the mode that
		// stays.
		SingletonMono<VariableManager>.instance.ResetDefaultGameMode();
		SingletonMono<VariableManager>.instance.m_eGameMode = VariableManager.E_GAME_MODE.NORMAL;

		// Integer division picks the page: stage 37 opens page 3, and -1 truncates to page 0.
		m_nPage = WhichPage(SingletonMono<SaveDataManager>.instance.USER.LAST_PLAY_STAGE_ID);
		m_UI_StageSelect.Init(this);
		UpdatePage();

		// Fades in from white only when arriving back from Main.
		if ("Main" == SingletonMono<VariableManager>.instance.m_strPreviousSceneName)
		{
			if (UI_Fade.instance != null)
			{
				UI_Fade.instance.FADE_COLOR = Color.white;
				UI_Fade.instance.SetImage(true);
				UI_Fade.instance.FadeAlpha(0, 1.5f);
				yield return new WaitForSeconds(1.5f);
				UI_Fade.instance.SetImage(false);
			}
		}
	}

	private void UpdatePage()
	{
		m_UI_StageSelect.SetPageNum(m_nPage + 1, GetPages());

		int nFirstID = GetFirstID(m_nPage);
		int nLastID  = GetLastID(m_nPage);
		// Page 2 covers ids 20 to 29, which is ten buttons; the last page ends at STAGE_NUMBER -
		// 1, so page 5 covers 50 to 59.
		int nNum     = nLastID - nFirstID + 1;
		m_UI_StageSelect.SetActiveNumberButtons(nNum);

		for (int i = 0; i < nNum; i++)
		{
			int                   nStageID     = nFirstID + i;
			SD_GameLog.StageRecord stageRecord = SingletonMono<SaveDataManager>.instance.GAME_LOG.GetStageRecord(nStageID);

			UI_StageSelectButton numberButton = m_UI_StageSelect.GetStageSelectButton(i);
			numberButton.SetText((nStageID + 1).ToString());
			numberButton.SetCleared(stageRecord.CLEARED);
		}
	}

	private int GetPages()
	{
		return 6;
	}

	private int GetFirstID(int nPage)
	{
		return nPage * STAGES_PER_PAGE;
	}

	private int GetLastID(int nPage)
	{
		if (nPage + 1 == GetPages())
		{
			return Stage.STAGE_NUMBER - 1;
		}

		return GetFirstID(nPage + 1) - 1;
	}

	private int WhichPage(int nStageID)
	{
		return nStageID / STAGES_PER_PAGE;
	}

	public void ClickNumber(int nNumber)
	{
		// nNumber is the zero-based slot on the page: slot 3 on page 2 is id 23, shown as 24.
		int nStageID = GetFirstID(m_nPage) + nNumber;
		print(nStageID + "のステージに行く");
		SingletonMono<VariableManager>.instance.m_nStageID = nStageID;
		Utility.LoadScene("Main");

		AnalyticsUtility.CustomEvent("[StageSelectControl] ClickNumber");
	}

	public void ClickPrev()
	{
		// Page 0 wraps to the last page.
		m_nPage--;
		if (m_nPage < 0)
		{
			m_nPage = GetPages() - 1;
		}

		UpdatePage();
	}

	public void ClickNext()
	{
		m_nPage++;
		if (m_nPage > GetPages() - 1)
		{
			m_nPage = 0;
		}

		UpdatePage();
	}

	public void ClickMenu()
	{
		Utility.LoadScene("Menu");

		AnalyticsUtility.CustomEvent("[StageSelectControl] ClickMenu");
	}

}

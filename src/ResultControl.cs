/*
 * Drives the result scene for the outcome stored in VariableManager.resultData. Start plays the
 * music if needed, updates the review counter and fades in from white. It then reveals the stage
 * name and the outcome text, pausing after each, before enabling Next or Retry and the SS button.
 * It ends with either the review dialog or an interstitial ad once that ad has loaded, and the
 * button handlers change scenes, share, or answer the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultControl : SceneControl
{
	[System.Serializable]
	public class ResultData
	{
		public bool bClear;
		/// <summary>
		/// Stage.INVALID_STAGE_ID marks no stage played yet.
		/// </summary>
		public int  nID = Stage.INVALID_STAGE_ID;

		public void Clear()
		{
			nID = Stage.INVALID_STAGE_ID;
			bClear = false;
		}
	}

	public UI_Result m_UI_Result;

	public UI_RequestReview m_UI_RequestReview;

	public AdMobInterstitial m_AdMobInterstitial;

	private bool m_bSharing;

	private bool m_bReviewRequest;

	private IEnumerator Start()
	{
		if (!SingletonMono<BGMManager>.instance.IsPlaying(SoundIDs.E_BGM.HIDAMARI))
		{
			SingletonMono<BGMManager>.instance.Play(SoundIDs.E_BGM.HIDAMARI, 0.5f, 1f, 1f);
		}
		
		// This runs before the buttons appear because it sets m_bReviewRequest, which decides
		// between the review dialog and the ad at the end.
		InitReviewRequest();
		m_UI_Result.ValidAllButton(false);
		m_UI_Result.Clear();

		if (UI_Fade.instance != null)
		{
			UI_Fade.instance.FADE_COLOR = Color.white;
			UI_Fade.instance.SetImage(true);
			UI_Fade.instance.FadeAlpha(0, 1.5f);
			yield return new WaitForSeconds(1.5f);
			UI_Fade.instance.SetImage(false);
		}

		ResultData rd      = SingletonMono<VariableManager>.instance.resultData;
		string     strTitle = Stage.GetStageName(rd.nID);
		m_UI_Result.SetTitle(strTitle);
		// Waits one second and passes a left-mouse-release check as the skip condition.
		yield return new SkippableWaitForSeconds(1f, () => Input.GetMouseButtonUp(0));

		string strDetail = GetDetail();
		m_UI_Result.SetDetail(strDetail);
		yield return new SkippableWaitForSeconds(1f, () => Input.GetMouseButtonUp(0));

		if (SingletonMono<VariableManager>.instance.resultData.bClear)
		{
			// Next appears only for a cleared stage below the last id; for example, id 58 gets
			// Next, while id 59 or any failure gets Retry.
			if (SingletonMono<VariableManager>.instance.resultData.nID < Stage.STAGE_NUMBER - 1)
			{
				m_UI_Result.ValidButtonNext(true);
			}
			else
			{
				m_UI_Result.ValidButtonRetry(true);
			}
		}
		else
		{
			m_UI_Result.ValidButtonRetry(true);
		}

		m_UI_Result.ValidButtonSS(true);
		if (m_bReviewRequest)
		{
			m_UI_RequestReview.gameObject.SetActive(true);
		}
		else
		{
			while (true)
			{
				// Polls once per frame and shows the ad on the first frame it reports loaded.
				if (m_AdMobInterstitial.IsLoaded())
				{
					m_AdMobInterstitial.Show();
					break;
				}
				print("ロード待ち");
				yield return 0;
			}
		}
	}

	private string GetDetail()
	{
		string strDetail = string.Empty;

		ResultData rd = SingletonMono<VariableManager>.instance.resultData;

		if (rd.bClear)
		{
			strDetail += "ユニティちゃんはゴールにたどり着きました。";
		}
		else
		{
			strDetail += "ユニティちゃんは空に消えていってしまいました。";
		}

		return strDetail;
	}

	private IEnumerator Share()
	{
		// After a one-second wait, the message is built from the app name, the outcome text and a
		// trailing DL label, and the store URL is passed separately. The screenshot is attached
		// only when its file exists and write-external-storage permission is granted; otherwise
		// text and URL go alone.
		yield return new WaitForSeconds(1f);
		string strMessage = string.Empty;
		strMessage += "『" + Defines.General.APPLICATION_NAME + "』で遊んでいます。\n";
		strMessage += GetDetail();
		strMessage += "\n\nDL：";

		string strGameEndSSPath = ScreenShot.GetTemporaryFilePath(Defines.FileName.GAME_SS);
		if (ScreenShot.IsExistFile(strGameEndSSPath))
		{
			if (AndroidUtility.Permission.Check("android.permission.WRITE_EXTERNAL_STORAGE"))
			{
				SocialConnector.Share(strMessage, Defines.General.GetGooglePlayURL(), strGameEndSSPath);
			}
			else
			{
				SocialConnector.Share(strMessage, Defines.General.GetGooglePlayURL());
			}
		}
		else
		{
			SocialConnector.Share(strMessage, Defines.General.GetGooglePlayURL());
		}

		m_bSharing = false;

		AnalyticsUtility.CustomEvent("[ResultControl] Share");
	}

	private void InitReviewRequest()
	{
		SD_User USER = SingletonMono<SaveDataManager>.instance.USER;

		if (USER.REVIEW_REQUEST)
		{
			// Once the counter is used up, only a cleared result shows the dialog and refills the
			// counter to GAMES_PER_REVIEW; a failure leaves it at zero. For example, a count of 1
			// drops to 0 here, and the next cleared result shows the dialog.
			if (USER.REVIEW_COUNT <= 0)
			{
				if (SingletonMono<VariableManager>.instance.resultData.bClear)
				{
					USER.REVIEW_COUNT = Defines.General.GAMES_PER_REVIEW;
					m_bReviewRequest  = true;
				}
			}
			else
			{
				USER.REVIEW_COUNT--;
			}

			USER.Save();
		}
	}

	/// <summary>
	/// Turns review requests off for good and saves; the Yes and No answers call this, while Later
	/// leaves the counter running.
	/// </summary>
	private void DisableReviewRequest()
	{
		SD_User USER = SingletonMono<SaveDataManager>.instance.USER;
		USER.REVIEW_REQUEST = false;
		USER.Save();
	}

	public void ClickStageSelect()
	{
		Utility.LoadScene("StageSelect");

		AnalyticsUtility.CustomEvent("[ResultControl] ClickStageSelect");
	}

	public void ClickRetry()
	{
		Utility.LoadScene("Main");

		AnalyticsUtility.CustomEvent("[ResultControl] ClickRetry");
	}

	public void ClickNext()
	{
		// Clamped to 0..STAGE_NUMBER-1, so id 12 leads to 13 and id 59 stays at 59.
		int nStageID = Mathf.Clamp(SingletonMono<VariableManager>.instance.resultData.nID + 1, 0, Stage.STAGE_NUMBER - 1);
		print(nStageID + "のステージに行く");
		SingletonMono<VariableManager>.instance.m_nStageID = nStageID;
		Utility.LoadScene("Main");

		AnalyticsUtility.CustomEvent("[ResultControl] ClickNext");
	}

	public void ClickShareButton()
	{
		// Ignores clicks while a share is still in progress; Share is started by name.
		if (m_bSharing)
		{
			return;
		}

		m_bSharing = true;

		StartCoroutine("Share");
	}

	public void ClickRRLater()
	{
		m_UI_RequestReview.gameObject.SetActive(false);

		AnalyticsUtility.CustomEvent("[ResultControl] RequestReview", "button", "Later");
	}

	public void ClickRRYes()
	{
		m_UI_RequestReview.gameObject.SetActive(false);
		DisableReviewRequest();
		// JumpStore is reached through Invoke by name half a second later.
		Invoke("JumpStore", 0.5f);

		AnalyticsUtility.CustomEvent("[ResultControl] RequestReview", "button", "Yes");
	}

	private void JumpStore()
	{
		Application.OpenURL(Defines.General.GetGooglePlayURL());
	}

	public void ClickRRNo()
	{
		m_UI_RequestReview.gameObject.SetActive(false);
		DisableReviewRequest();

		AnalyticsUtility.CustomEvent("[ResultControl] RequestReview", "button", "No");
	}

}

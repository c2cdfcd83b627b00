/*
 * Fills the result screen's title and detail texts and toggles its buttons. Next and Retry act as
 * a pair: each Valid call for one sets its visibility and shows or hides the other, while
 * ValidAllButton changes only interactability.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルト画面。Next と Retry は同じ場所にあり、片方を出すともう片方は隠れる。
/// SS はステージセレクト（GameController の ClickMenuBackSS と同じ略）
/// </summary>
public class UI_Result : MonoBehaviour
{
	public Text m_TextTitle;
	public Text m_TextDetail;

	public Button m_ButtonNext;
	public Button m_ButtonRetry;
	public Button m_ButtonSS;

	public void ValidAllButton(bool bValid)
	{
		// Visibility is untouched here, so a hidden Next stays hidden.
		m_ButtonNext.interactable = bValid;
		m_ButtonRetry.interactable = bValid;
		m_ButtonSS.interactable = bValid;
	}

	public void Clear()
	{
		m_TextTitle.text = string.Empty;
		m_TextDetail.text = string.Empty;
	}

	public void SetTitle(string strTitle)
	{
		m_TextTitle.text = strTitle;
	}

	public void SetDetail(string strDetail)
	{
		m_TextDetail.text = strDetail;
	}

	public void ValidButtonNext(bool bValid)
	{
		m_ButtonNext.interactable = bValid;
		m_ButtonNext.gameObject.SetActive(bValid);
		// Example: ValidButtonNext(false) hides Next and shows Retry, leaving Retry's interactable
		// flag as it was.
		m_ButtonRetry.gameObject.SetActive(!bValid);
	}

	public void ValidButtonRetry(bool bValid)
	{
		m_ButtonRetry.interactable = bValid;
		m_ButtonRetry.gameObject.SetActive(bValid);
		m_ButtonNext.gameObject.SetActive(!bValid);
	}

	public void ValidButtonSS(bool bValid)
	{
		m_ButtonSS.interactable = bValid;
	}
}

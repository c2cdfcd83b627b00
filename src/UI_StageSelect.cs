/*
 * Drives the stage select page: Init wires each number button to control.ClickNumber with its slot
 * index, and the setters show the page label and how many slots are visible.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージ選択画面。1ページ10個の番号ボタンとページ表示
/// </summary>
public class UI_StageSelect : MonoBehaviour
{
	public Text m_TextPage;

	public UI_StageSelectButton[] m_arStageSelectButton;

	public void Init(StageSelectControl control)
	{
		for (int i = 0; i < m_arStageSelectButton.Length; i++)
		{
			// ボタンごとに自分の番号を持たせる
			int nNumber = i;
			// Listeners accumulate, so a second Init call makes each button call ClickNumber
			// twice.
			m_arStageSelectButton[i].m_Button.onClick.AddListener(() => control.ClickNumber(nNumber));
		}
	}

	public void SetPageNum(int nPage, int nPages)
	{
		// Example: page 2 of 5 shows "2/5".
		m_TextPage.text = nPage + "/" + nPages;
	}

	/// <summary>
	/// 先頭から nNum 個だけ表示する
	/// </summary>
	public void SetActiveNumberButtons(int nNum)
	{
		for (int i = 0; i < m_arStageSelectButton.Length; i++)
		{
			// Example: SetActiveNumberButtons(3) shows slots 0 to 2 and hides the rest.
			m_arStageSelectButton[i].gameObject.SetActive(i < nNum);
		}
	}

	public UI_StageSelectButton GetStageSelectButton(int nIndex)
	{
		return m_arStageSelectButton[nIndex];
	}
}

/*
 * Sets the countdown label's text, either a number or any string, and its font size.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 開始前のカウントダウン表示
/// </summary>
public class UI_CountDown : MonoBehaviour
{
	public Text m_Text;

	public void SetText(string strText)
	{
		m_Text.text = strText;
	}

	public void SetCount(int nCount)
	{
		m_Text.text = nCount.ToString();
	}

	public void SetSize(int nSize)
	{
		m_Text.fontSize = nSize;
	}
}

/*
 * Sets a stage button's label and shows or hides its cleared mark; UI_StageSelect.Init wires the
 * Button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージ番号ボタン。クリア済みならマークを出す
/// </summary>
public class UI_StageSelectButton : MonoBehaviour
{
	public Button m_Button;
	public Text m_Text;
	public GameObject m_goCleared;

	public void SetText(string strText)
	{
		m_Text.text = strText;
	}

	public void SetCleared(bool bCleared)
	{
		m_goCleared.SetActive(bCleared);
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイ画面に出す Clear / GameOver の文字
/// </summary>
public class UI_ShowResult : MonoBehaviour
{
	public Text m_Text;

	public void SetText(string strText)
	{
		m_Text.text = strText;
	}
}

/*
 * Writes ON or OFF to the in-game menu's continuous-input label.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイ中のメニュー
/// </summary>
public class UI_GameMenu : MonoBehaviour
{
	public Text m_TextContinuousInput;

	public void SetChangeContinuousInputButton(bool bOn)
	{
		m_TextContinuousInput.text = bOn ? "ON" : "OFF";
	}
}

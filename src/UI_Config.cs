/*
 * Shows ON or OFF on the config screen's four toggle buttons; each setter writes one label and
 * needs its Text field assigned.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 設定画面。各ボタンに ON / OFF を表示する
/// </summary>
public class UI_Config : MonoBehaviour
{
	public Text m_TextContinuousInput;
	public Text m_TextBGM;
	public Text m_TextVoice;
	public Text m_TextSE;

	public void SetChangeContinuousInputButton(bool bOn)
	{
		m_TextContinuousInput.text = GetOnOff(bOn);
	}

	public void SetChangeBGMButton(bool bOn)
	{
		m_TextBGM.text = GetOnOff(bOn);
	}

	public void SetChangeVoiceButton(bool bOn)
	{
		m_TextVoice.text = GetOnOff(bOn);
	}

	public void SetChangeSEButton(bool bOn)
	{
		m_TextSE.text = GetOnOff(bOn);
	}

	private static string GetOnOff(bool bOn)
	{
		// The same two fixed labels serve all four setters.
		return bOn ? "ON" : "OFF";
	}
}

/*
 * Runs the title screen. It plays the music if needed, loads the 2D sound effects and fades in
 * from black over two seconds. It then accepts a screen click that plays a sound and moves to
 * StageSelect, and a credit panel can be toggled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleControl : SceneControl
{
	public bool m_bCredit;

	public bool m_bNext;

	public bool m_bOnce;

	public GameObject m_UI_Credit;

	private IEnumerator Start()
	{
		if (!SingletonMono<BGMManager>.instance.IsPlaying(SoundIDs.E_BGM.HIDAMARI))
		{
			SingletonMono<BGMManager>.instance.Play(SoundIDs.E_BGM.HIDAMARI, 0.5f, 1f, 1f);
		}
		
		SingletonMono<SE2DManager>.instance.LoadAll();

		if (UI_Fade.instance != null)
		{
			UI_Fade.instance.FADE_COLOR = Color.black;
			UI_Fade.instance.SetImage(true);
			UI_Fade.instance.FadeAlpha(0, 2);
			yield return new WaitForSeconds(2);
			UI_Fade.instance.SetImage(false);
		}

		// Clicks are ignored until this point, and m_bOnce lets only the first accepted click
		// change scenes.
		m_bNext = true;
		m_bOnce = true;
	}

	//---------------------------------------------------------------------
	//! @brief クレジット
	//---------------------------------------------------------------------
	public void ClickCredit()
	{
		m_bCredit = !m_bCredit;
		m_UI_Credit.SetActive(m_bCredit);

		if (m_bCredit)
		{
			AnalyticsUtility.CustomEvent("[TitleControl] ClickCredit");
		}
	}

	public void ClickScreen()
	{
		if (!m_bNext)
		{
			return;
		}

		// No scene change happens while the credit panel is open.
		if (!m_bCredit)
		{
			StartCoroutine(ClickScreenAnime());
		}
	}

	private IEnumerator ClickScreenAnime()
	{
		if (m_bOnce)
		{
			m_bOnce = false;
		}
		else
		{
			yield break;
		}
		
		SingletonMono<SE2DManager>.instance.Play(SoundIDs.E_SE2D.DECIDE, 1);

		Utility.LoadScene("StageSelect");
	}
}

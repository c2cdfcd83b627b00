/*
 * Full-screen fade overlay kept across scene loads and reached through instance, which the last
 * Awake sets. Callers set FADE_COLOR, show the image, call FadeAlpha toward 0 and hide the image
 * after waiting the same time. Both fade methods restart one color-lerp coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Fade : MonoBehaviour
{
	private static UI_Fade _instance;
	public static UI_Fade instance
	{
		get { return _instance; }
	}

	private class FadeColorAnimeArgs
	{
		public float fTime;
		public Color color;
	}

	private Image m_image;

	public Color FADE_COLOR
	{
		get { return m_image.color; }
		set { m_image.color = value; }
	}

	public void SetImage(bool bActive)
	{
		m_image.gameObject.SetActive(bActive);
	}

	public void FadeColor(Color color, float fTime)
	{
		FadeColorAnimeArgs args = new FadeColorAnimeArgs();
		args.color = color;
		args.fTime = fTime;
		// The coroutine is started and stopped by name, so only one fade runs at a time.
		StopCoroutine("FadeColorAnime");
		StartCoroutine("FadeColorAnime", args);
	}

	public void FadeAlpha(float fAlpha, float fTime)
	{
		FadeColorAnimeArgs args = new FadeColorAnimeArgs();
		args.color = FADE_COLOR;
		args.color.a = fAlpha;
		args.fTime = fTime;
		StopCoroutine("FadeColorAnime");
		StartCoroutine("FadeColorAnime", args);
	}

	private IEnumerator FadeColorAnime(FadeColorAnimeArgs args)
	{
		float fTime = 0;
		Color initColor = FADE_COLOR;
		while (true)
		{
			if (fTime > args.fTime)
			{
				FADE_COLOR = args.color;
				break;
			}

			// Progress runs from 0 to 1: with fTime 1.5, the color is halfway at 0.75 s, and once
			// time passes the target it snaps to the final color.
			float fRate = fTime / args.fTime;
			FADE_COLOR = Color.Lerp(initColor, args.color, fRate);

			fTime += Time.deltaTime;
			yield return 0;
		}
	}

	private void Awake()
	{
		_instance = this;
		m_image = transform.Find("Image").GetComponent<Image>();
		DontDestroyOnLoad(this.gameObject);

		SetImage(false);
	}
}

/*
 * Plays background music on one looping AudioSource created in InitializeInternal, which must run
 * before any other call. Clips are loaded from Resources on first use and cached per ID. Play
 * restarts at zero volume, and the FadeIn coroutine raises it to the requested level. UnloadAll
 * empties the cache but spares the clip in use unless playback is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BGMを一つのAudioSourceでループ再生する
/// </summary>
public class BGMManager : Manager<BGMManager>
{
	private AudioSource m_AudioSource;

	private Dictionary<SoundIDs.E_BGM, AudioClip> m_dicClip = new Dictionary<SoundIDs.E_BGM, AudioClip>();

	// フェードイン先の音量と時間
	private float m_fFadeVolume;
	private float m_fFadeInTime;

	protected override void InitializeInternal()
	{
		base.InitializeInternal();

		m_AudioSource = gameObject.AddComponent<AudioSource>();
		m_AudioSource.loop = true;
	}

	public void SoundValid(bool bValid)
	{
		// Muting keeps the track running, so IsPlaying stays true while BGM is off.
		m_AudioSource.mute = !bValid;
	}

	public bool IsPlaying(SoundIDs.E_BGM eBGM)
	{
		AudioClip clip;
		return m_AudioSource.isPlaying && m_dicClip.TryGetValue(eBGM, out clip) && m_AudioSource.clip == clip;
	}

	public void Play(SoundIDs.E_BGM eBGM, float fVolume, float fPitch, float fFadeInTime)
	{
		// Stopping by name cancels a fade still running from an earlier Play before the shared
		// fade fields are overwritten.
		StopCoroutine("FadeIn");

		m_AudioSource.clip = Load(eBGM);
		m_AudioSource.pitch = fPitch;
		m_AudioSource.volume = 0f;
		m_AudioSource.Play();

		m_fFadeVolume = fVolume;
		m_fFadeInTime = fFadeInTime;
		StartCoroutine("FadeIn");
	}

	/// <summary>
	/// 読み込んだクリップを手放す。bStop が false なら再生中のクリップは残して鳴らし続ける
	/// </summary>
	public void UnloadAll(bool bStop)
	{
		if (bStop)
		{
			StopCoroutine("FadeIn");
			m_AudioSource.Stop();
			m_AudioSource.clip = null;
		}

		// The keys are copied first because removing from a Dictionary while enumerating its Keys
		// throws.
		List<SoundIDs.E_BGM> listID = new List<SoundIDs.E_BGM>(m_dicClip.Keys);
		foreach (SoundIDs.E_BGM eBGM in listID)
		{
			if (m_dicClip[eBGM] != m_AudioSource.clip)
			{
				m_dicClip.Remove(eBGM);
			}
		}
	}

	private AudioClip Load(SoundIDs.E_BGM eBGM)
	{
		AudioClip clip;
		if (!m_dicClip.TryGetValue(eBGM, out clip))
		{
			clip = Resources.Load<AudioClip>("Sound/BGM/" + eBGM);
			m_dicClip[eBGM] = clip;
		}
		return clip;
	}

	private IEnumerator FadeIn()
	{
		float fTime = 0f;
		while (fTime < m_fFadeInTime)
		{
			// Example: volume 0.8 over 2 seconds reaches 0.4 after 1 second; a fade time of zero
			// skips the loop and sets the full volume at once.
			m_AudioSource.volume = Mathf.Lerp(0f, m_fFadeVolume, fTime / m_fFadeInTime);
			fTime += Time.deltaTime;
			yield return 0;
		}
		m_AudioSource.volume = m_fFadeVolume;
	}
}

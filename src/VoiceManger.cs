/*
 * Plays voice clips on one AudioSource added in InitializeInternal. Clips load from
 * Resources/Sound/Voice by ID name and stay cached until UnLoadAll.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボイスを一つのAudioSourceで再生する
/// </summary>
public class VoiceManger : Manager<VoiceManger>
{
	private AudioSource m_AudioSource;

	private Dictionary<SoundIDs.E_VOICE, AudioClip> m_dicClip = new Dictionary<SoundIDs.E_VOICE, AudioClip>();

	protected override void InitializeInternal()
	{
		base.InitializeInternal();

		m_AudioSource = gameObject.AddComponent<AudioSource>();
	}

	public void SoundValid(bool bValid)
	{
		m_AudioSource.mute = !bValid;
	}

	public void Play(SoundIDs.E_VOICE eVoice)
	{
		// A new voice cuts off the one still playing.
		m_AudioSource.clip = Load(eVoice);
		m_AudioSource.Play();
	}

	/// <summary>
	/// Being public lets callers preload a voice; otherwise the first Play loads it.
	/// </summary>
	public AudioClip Load(SoundIDs.E_VOICE eVoice)
	{
		AudioClip clip;
		if (!m_dicClip.TryGetValue(eVoice, out clip))
		{
			clip = Resources.Load<AudioClip>("Sound/Voice/" + eVoice);
			m_dicClip[eVoice] = clip;
		}
		return clip;
	}

	public void UnLoadAll()
	{
		// Only the cache is cleared; the clip still set on the AudioSource keeps playing and is
		// loaded again on its next Play.
		m_dicClip.Clear();
	}
}

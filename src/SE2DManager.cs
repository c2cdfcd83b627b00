/*
 * Plays 2D sound effects on one AudioSource added in InitializeInternal, with clips loaded from
 * Resources/Sound/SE by ID name and cached. Play swaps the clip, so a new effect cuts off the one
 * still sounding.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 2DのSEを一つのAudioSourceで再生する
/// </summary>
public class SE2DManager : Manager<SE2DManager>
{
	private AudioSource m_AudioSource;

	private Dictionary<SoundIDs.E_SE2D, AudioClip> m_dicClip = new Dictionary<SoundIDs.E_SE2D, AudioClip>();

	protected override void InitializeInternal()
	{
		base.InitializeInternal();

		m_AudioSource = gameObject.AddComponent<AudioSource>();
	}

	public void SoundValid(bool bValid)
	{
		m_AudioSource.mute = !bValid;
	}

	public void Play(SoundIDs.E_SE2D eSE, float fVolume)
	{
		m_AudioSource.clip = Load(eSE);
		m_AudioSource.volume = fVolume;
		m_AudioSource.Play();
	}

	public void LoadAll()
	{
		// Loads every E_SE2D member, so no first Play has to reach Resources.
		foreach (SoundIDs.E_SE2D eSE in System.Enum.GetValues(typeof(SoundIDs.E_SE2D)))
		{
			Load(eSE);
		}
	}

	private AudioClip Load(SoundIDs.E_SE2D eSE)
	{
		AudioClip clip;
		if (!m_dicClip.TryGetValue(eSE, out clip))
		{
			clip = Resources.Load<AudioClip>("Sound/SE/" + eSE);
			m_dicClip[eSE] = clip;
		}
		return clip;
	}
}

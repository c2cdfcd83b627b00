/*
 * Controls one floor cube's look and extras. It swaps between the normal and fixed materials and
 * spawns or removes a key and a goal effect as children. It can also drop the cube under gravity
 * until the cube destroys itself. Whether a key or goal effect exists is tracked through the
 * m_goKey and m_goGoalFX references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageCube : MonoBehaviour
{
	public enum E_MATERIAL_KIND
	{
		NORMAL,
		FIX,

		NUM
	}

	public GameObject m_PrefabKey;

	public GameObject m_PrefabGetKeyFX;

	public GameObject m_PrefabGoalFX;

	public Material m_matNormal;

	public Material m_matFix;

	private GameObject m_goKey;

	private GameObject m_goGoalFX;

	private E_MATERIAL_KIND m_eMaterialKind;

	public E_MATERIAL_KIND GetMaterialKind()
	{
		return m_eMaterialKind;
	}

	private Material GetMaterial(E_MATERIAL_KIND eMat)
	{
		Material mat = null;

		switch (eMat)
		{
		case E_MATERIAL_KIND.NORMAL:
			mat = m_matNormal;
			break;
		case E_MATERIAL_KIND.FIX:
			mat = m_matFix;
			break;
		default:
			// NUM and any other value outside the two kinds fall here and yield a null material.
			Debug.LogError(eMat + "は無効");
			break;
		}

		return mat;
	}

	public void SetMaterial(E_MATERIAL_KIND eMat)
	{
		m_eMaterialKind = eMat;
		GetComponent<Renderer>().material = GetMaterial(eMat);
	}

	public void SetKey()
	{
		m_goKey = Instantiate(m_PrefabKey);
		// Parented without keeping world placement, so the prefab's own transform values become
		// local to the cube.
		m_goKey.transform.SetParent(this.transform, false);
		m_goKey.transform.SetLPositionY(1f);
	}

	public bool IsExistKey()
	{
		// A UnityEngine.Object converts to false when it is null or destroyed.
		return m_goKey;
	}

	public void DeleteKey()
	{
		SingletonMono<SE2DManager>.instance.Play(SoundIDs.E_SE2D.GetKey, 1f);
		// The effect is placed at the key's position, so it is created before the key is
		// destroyed.
		PlayGetKeyFX();
		Destroy(m_goKey);
		m_goKey = null;
	}

	public void SetGoalFX()
	{
		m_goGoalFX = Instantiate(m_PrefabGoalFX);
		m_goGoalFX.transform.SetParent(this.transform, false);
		m_goGoalFX.transform.SetLPositionY(0.55f);
	}

	public bool IsExistGoalFX()
	{
		return m_goGoalFX;
	}

	public void DeleteGoalFX()
	{
		Destroy(m_goGoalFX);
		m_goGoalFX = null;
	}

	public void PowerGoalFX(bool bStrong)
	{
		if (this.IsExistGoalFX())
		{
			Transform aura = m_goGoalFX.transform.Find("par3/Aura_1");
			Transform sik = m_goGoalFX.transform.Find("par3/par1");

			aura.gameObject.SetActive(bStrong);
			sik.gameObject.SetActive(bStrong);
		}
		else
		{
			Debug.LogError("エフェクトがない");
		}
	}

	public void VanishGoalFX()
	{
		if (this.IsExistGoalFX())
		{
			ParticleSystem fx = m_goGoalFX.transform.Find("par3").GetComponent<ParticleSystem>();
			fx.Stop(true);
			// Stopping with children lets live particles fade out; the effect object is removed
			// five seconds later through Invoke by name.
			Invoke("DeleteGoalFX", 5f);
		}
		else
		{
			Debug.LogError("エフェクトがない");
		}
	}

	private void PlayGetKeyFX()
	{
		GameObject goGetKeyFX = Instantiate(m_PrefabGetKeyFX);
		goGetKeyFX.transform.position = m_goKey.transform.position;
		goGetKeyFX.transform.SetParent(this.transform, true);
		goGetKeyFX.transform.localScale = Vector3.one * 0.7f;
	}

	public void Fall()
	{
		// Repeat calls are ignored once falling has started.
		if (!m_bFall)
		{
			m_bFall = true;
			StartCoroutine("FallAnime");
		}
	}

	private bool m_bFall;
	private float m_fFallingTime;
	private float m_fFallingStartY;

	private IEnumerator FallAnime()
	{
		m_fFallingTime = 0f;
		m_fFallingStartY = this.transform.position.y;
		while (true)
		{
			yield return 0;
			m_fFallingTime += Time.deltaTime;
			// Free fall of 4.9·t² below the start height: after 1 s the cube is 4.9 lower, after 2
			// s 19.6 lower; the loop ends after 5 s and destroys the cube.
			float fY = -4.9f * m_fFallingTime * m_fFallingTime + m_fFallingStartY;
			this.transform.SetLPositionY(fY);

			if (m_fFallingTime > 5f)
			{
				break;
			}
		}

		Destroy(this.gameObject);
	}

}

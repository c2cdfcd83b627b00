/*
 * Drives the Animator on this object: the integer "Main" parameter picks idle or walk, and
 * triggers start or undo the salute and kneel animations.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour {

	public enum E_MAIN
	{
		IDLE,
		WALK
	}

	Animator m_animator;

	void Start()
	{
		m_animator = GetComponent<Animator>();
	}

	public void SetMain(E_MAIN eMain)
	{
		switch(eMain)
		{
			case E_MAIN.IDLE:
			case E_MAIN.WALK:

			if(eMain != GetMain())
			{
				// The enum's position is the parameter value, so IDLE sends 0 and WALK sends 1.
				int nTransition = (int)eMain;
				m_animator.SetInteger("Main", nTransition);
			}
			break;

			default:
				Debug.LogError(eMain + "は無効");
			break;
		}
	}

	public E_MAIN GetMain()
	{
		return (E_MAIN)m_animator.GetInteger("Main");
	}

	public void PlaySalute()
	{
		m_animator.SetTrigger("Salute");
	}

	public void BackSalute()
	{
		m_animator.SetTrigger("SaluteBack");
	}

	public void PlayKneeDown()
	{
		m_animator.SetTrigger("KneeDown");
	}

	public void BackKneeDown()
	{
		m_animator.SetTrigger("KneeDownBack");
	}
}

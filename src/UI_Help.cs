/*
 * Shows help pages one at a time; SetNext advances from the stored index, and IsLast reports the
 * final page.
 */
using UnityEngine;

/// <summary>
/// ヘルプ。ページを一枚ずつ表示する
/// </summary>
public class UI_Help : MonoBehaviour
{
	public GameObject[] m_arPage;

	private int m_nIndex;

	/// <summary>
	/// nIndex のページだけ表示する
	/// </summary>
	public void SetIndex(int nIndex)
	{
		m_nIndex = nIndex;
		for (int i = 0; i < m_arPage.Length; i++)
		{
			// An index past the last page hides every page.
			m_arPage[i].SetActive(i == nIndex);
		}
	}

	public void SetFirst()
	{
		SetIndex(0);
	}

	public void SetNext()
	{
		SetIndex(m_nIndex + 1);
	}

	public bool IsLast()
	{
		return m_nIndex >= m_arPage.Length - 1;
	}
}

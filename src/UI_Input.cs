/*
 * Holds the play screen's drag area and the two zoom icons, of which SetZoomIcon keeps exactly one
 * visible.
 */
using UnityEngine;

/// <summary>
/// プレイ中の入力UI。ドラッグ領域とズームボタンのアイコン
/// </summary>
public class UI_Input : MonoBehaviour
{
	public InputDrag m_InputDrag;

	public GameObject m_goZoomInIcon;
	public GameObject m_goZoomOutIcon;

	public InputDrag GetInputDrag()
	{
		return m_InputDrag;
	}

	/// <summary>
	/// true でズームイン、false でズームアウトのアイコンを出す
	/// </summary>
	public void SetZoomIcon(bool bZoomIn)
	{
		m_goZoomInIcon.SetActive(bZoomIn);
		m_goZoomOutIcon.SetActive(!bZoomIn);
	}
}

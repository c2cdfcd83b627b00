/*
 * Shows a captured screenshot texture on a RawImage and sets its local position and scale.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 撮ったスクリーンショットを見せる画像
/// </summary>
public class UI_ScreenShot : MonoBehaviour
{
	public RawImage m_RawImage;

	public void SetImage(Texture2D tex)
	{
		m_RawImage.texture = tex;
	}

	public void SetLPos(Vector3 vecLPos)
	{
		transform.localPosition = vecLPos;
	}

	public void SetScale(Vector3 vecScale)
	{
		transform.localScale = vecScale;
	}
}

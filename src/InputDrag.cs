/*
 * Tracks a pointer drag on the object it sits on through the event system. Pressing records the
 * start position, dragging updates the offset from that start on each enabled axis, and releasing
 * clears both the offset and the drag flag. Other code polls IsDragging and the two delta getters.
 */
using UnityEngine.EventSystems;

/// <summary>
/// クラス名：ドラッグ用
/// 概要：公式リファレンス参照
/// 
/// 使用法は、
/// UnityのEvent Systemを追加する
/// ドラッグしたいGameObjectに追加する
/// </summary>

public class InputDrag : UnityEngine.MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

    [UnityEngine.SerializeField]bool m_bDragging = false;
    [UnityEngine.SerializeField]UnityEngine.Vector2 m_StartPos;
    [UnityEngine.SerializeField]UnityEngine.Vector2 m_Delta;

    public bool m_bUseX = true;
    public bool m_bUseY = true;

    //--------------------------------------ドラッグ中------------------------------------- 
    public void OnDrag(PointerEventData data)
    {
        if (m_bUseX)
        {
            // The delta is measured from the press point, not from the previous event: a press at
            // x 100 dragged to x 160 gives 60. A disabled axis keeps the zero set on press.
            m_Delta.x = data.position.x - m_StartPos.x;
        }

        if (m_bUseY)
        {
            m_Delta.y = data.position.y - m_StartPos.y;
        }
    }

    //--------------------------------------ドラッグ離した瞬間------------------------------------- 
    public void OnPointerUp(PointerEventData data)
    {
        m_bDragging = false;
        m_StartPos = data.position;
        m_Delta = UnityEngine.Vector2.zero;
    }

    //--------------------------------------ドラッグを始めた瞬間------------------------------------- 
    public void OnPointerDown(PointerEventData data)
    {
        m_bDragging = true;
        m_StartPos = data.position;
        m_Delta = UnityEngine.Vector2.zero;
    }

    public bool IsDragging()
    {
        return m_bDragging;
    }

    public float GetDeltaXfromStart()
    {
        // Callers of a disabled axis get 0 and a warning rather than the stored delta.
        if (m_bUseX)
        {
            return m_Delta.x;
        }
        else
        {
            UnityEngine.Debug.LogWarning("無効になっている");
            return 0.0f;
        }
    }

    public float GetDeltaYfromStart()
    {
        if (m_bUseY)
        {
            return m_Delta.y;
        }
        else
        {
            UnityEngine.Debug.LogWarning("無効になっている");
            return 0.0f;
        }    
    }
}

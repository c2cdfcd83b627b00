using UnityEngine;

/// <summary>
/// レビューのお願い（ボタンはシーン側で ResultControl につながる）
/// </summary>
public class UI_RequestReview : MonoBehaviour
{
}

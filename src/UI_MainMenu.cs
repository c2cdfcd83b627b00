using UnityEngine;

/// <summary>
/// メニュー画面（ボタンはシーン側で MenuControl につながる）
/// </summary>
public class UI_MainMenu : MonoBehaviour
{
}

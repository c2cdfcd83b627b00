/*
 * Holds the six in-game UI panels for GameController, and ActivateAll shows or hides them
 * together, as UpdateInitialize does when loading.
 */
using UnityEngine;

public class UIs : MonoBehaviour
{
	public UI_Input m_UI_Input;
	public UI_GameMenu m_UI_GameMenu;
	public UI_ShowResult m_UI_ShowResult;
	public UI_CountDown m_UI_CountDown;
	public UI_ScreenShot m_UI_ScreenShot;
	public UI_Help m_UI_Help;
	public void ActivateAll(bool bActive){
		m_UI_Input.gameObject.SetActive(bActive);
		m_UI_GameMenu.gameObject.SetActive(bActive);
		m_UI_ShowResult.gameObject.SetActive(bActive);
		m_UI_CountDown.gameObject.SetActive(bActive);
		m_UI_ScreenShot.gameObject.SetActive(bActive);
		m_UI_Help.gameObject.SetActive(bActive);
	}
}

// Stand-in for the AdMob plugin's banner and interstitial components. It is not the project's own
// code, and the ad service is not rebuilt: the components only print and keep their state.
using UnityEngine;

public class AdMobBanner : MonoBehaviour
{
	public bool m_bShown;

	public void Show()
	{
		m_bShown = true;
		Debug.Log("[AdMobBanner] Show");
	}

	public void Hide()
	{
		m_bShown = false;
		Debug.Log("[AdMobBanner] Hide");
	}
}

public class AdMobInterstitial : MonoBehaviour
{
	/// <summary>
	/// The stand-in's ad is always loaded.
	/// </summary>
	public bool IsLoaded()
	{
		return true;
	}

	public void Show()
	{
		Debug.Log("[AdMobInterstitial] Show");
	}
}

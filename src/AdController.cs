using UnityEngine;

/// <summary>
/// Ads on the "AdmobAdAgent" object, which lives across level loads so an interstitial loaded in the
/// menu is still there when the ship dies.
/// </summary>
public class AdController : MonoBehaviour
{
	// Set when the agent reports an interstitial received, cleared once it is shown.
	public bool recievedIAd = false;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		AdmobAdAgent.OnReceiveInterstitial += new AdmobAdAgent.OnReceiveInterstitial_Delegate(OnReceiveInterstitial);
	}

	void OnDestroy()
	{
		AdmobAdAgent.OnReceiveInterstitial -= new AdmobAdAgent.OnReceiveInterstitial_Delegate(OnReceiveInterstitial);
	}

	public void CallBannerTop()
	{
		AdmobAdAgent.ShowBanner("top");
	}

	public void CallBannerTopLeft()
	{
		AdmobAdAgent.ShowBanner("top left");
	}

	public void LoadInterstitial()
	{
		AdmobAdAgent.LoadInterstitial();
	}

	public void ShowInterstitial()
	{
		recievedIAd = false;
		AdmobAdAgent.ShowInterstitial();
	}

	void OnReceiveInterstitial()
	{
		recievedIAd = true;
	}
}

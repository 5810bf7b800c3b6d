// Stand-in for the AdMob plugin: a banner at a position and one interstitial, loaded, received on a later frame and
// shown until a user closes it a frame later. It prints what it shows; offline no ad loads.
using UnityEngine;

public class AdmobAdAgent
{
    public delegate void OnReceiveInterstitial_Delegate();
    public delegate void OnPresentScreenInterstitial_Delegate();
    public delegate void OnDismissScreenInterstitial_Delegate();

    public static event OnReceiveInterstitial_Delegate OnReceiveInterstitial;
    public static event OnPresentScreenInterstitial_Delegate OnPresentScreenInterstitial;
    public static event OnDismissScreenInterstitial_Delegate OnDismissScreenInterstitial;

    public static string bannerPosition;
    public static bool interstitialReady, interstitialShowing;

    public static void ShowBanner(string position)
    {
        if (!Engine.Online) return;
        bannerPosition = position;
        Debug.Log("AdMob banner at " + position);
    }

    public static void LoadInterstitial()
    {
        if (!Engine.Online) return;
        Engine.Post(() =>
        {
            interstitialReady = true;
            Debug.Log("AdMob interstitial received");
            if (OnReceiveInterstitial != null) OnReceiveInterstitial();
        });
    }

    public static void ShowInterstitial()
    {
        if (!interstitialReady) return;
        interstitialReady = false;
        interstitialShowing = true;
        Debug.Log("AdMob interstitial shown");
        Engine.Post(() =>
        {
            if (OnPresentScreenInterstitial != null) OnPresentScreenInterstitial();
            Engine.Post(() =>
            {
                interstitialShowing = false;
                Debug.Log("AdMob interstitial closed");
                if (OnDismissScreenInterstitial != null) OnDismissScreenInterstitial();
            });
        });
    }
}

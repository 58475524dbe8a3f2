// Stand-in for the AdMob plug-in (an ad service, not rebuilt): it writes what it is asked and keeps
// whether an interstitial is loaded.
using UnityEngine;

public class AdmobAd
{
    static AdmobAd instance;
    bool interstitialLoaded;

    public static AdmobAd Instance()
    {
        if (instance == null) instance = new AdmobAd();
        return instance;
    }

    public void Init(string bannerAdUnitId, string interstitialAdUnitId)
    {
        Debug.Log("AdmobAd.Init banner " + bannerAdUnitId + ", interstitial " + interstitialAdUnitId);
    }

    public void LoadInterstitialAd()
    {
        interstitialLoaded = true;
        Debug.Log("AdmobAd.LoadInterstitialAd");
    }

    public void ShowInterstitialAd()
    {
        Debug.Log(interstitialLoaded ? "AdmobAd.ShowInterstitialAd" : "AdmobAd.ShowInterstitialAd: no interstitial loaded");
        interstitialLoaded = false;
    }
}

/*
 * Counts finished screens and shows an interstitial ad every countScreen screens, with its
 * settings read from the BuildConfigAsset resource. Unity calls OnLoad at startup. OnLoad builds
 * the lazy singleton, initializes the ad plugin with the Android id and requests the first ad.
 */
using UnityEngine;

using Assets.Scripts;
using Assets.Scripts.Utils;

using Goodies.SceneSystem;

public class AdManager
{
    private int currentCount;

    private int screensCount = 10;

    private string interstitalId;

    protected AdManager()
    {
        BuildSettingAsset config = Resources.Load("BuildConfigAsset") as BuildSettingAsset;
        screensCount = config.countScreen;
        interstitalId = config.admob_id_android;
        currentCount = 0;
    }

    private static AdManager _instance;

    public static AdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdManager();
                
            }

            return _instance;
        }
    }

    [RuntimeInitializeOnLoadMethod]
    public static void OnLoad()
    {
        Instance.InitAd();
    }

    public void ScreenIsDone()
    {
        currentCount++;
        // The count must match exactly. With countScreen 3, the third call shows the ad, loads the
        // next one and restarts the count. A value of zero or less is never reached.
        if (currentCount == screensCount)
        {
            ShowAdInterstital();
            RequestNextInterstital();
            currentCount = 0;
        }
    }

    public void InitAd()
    {
        Debug.LogWarning("Init ad manager: interstitalid = " + interstitalId);
        AdmobAd.Instance().Init(interstitalId, interstitalId);
        RequestNextInterstital();
    }

    void ShowAdInterstital()
    {
        Debug.LogWarning("Show interstital...");
        AdmobAd.Instance().ShowInterstitialAd();
    }

    public void RequestNextInterstital()
    {
        Debug.LogWarning("Requesting next interstital");
        AdmobAd.Instance().LoadInterstitialAd();
    }
}

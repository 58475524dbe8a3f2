/*
 * Tests that finished screens drive interstitial ads: every third one shows the loaded ad and asks
 * for the next, and a screen count of 0 in the build settings never shows one. Each test clears
 * AdManager's static instance through reflection, so the next Instance call builds a new one.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdManagerTest : EngineTest
    {
        int Shown()
        {
            return Log.FindAll(l => l.StartsWith("AdmobAd.ShowInterstitialAd")).Count;
        }

        [Fact]
        public void EveryThirdScreenShowsALoadedInterstitialAndAsksForTheNext()
        {
            Set(typeof(AdManager), "_instance", null);
            Engine.Start(typeof(AdManager).Assembly);

            for (int screen = 1; screen <= 6; screen++)
            {
                AdManager.Instance.ScreenIsDone();
                // Integer division gives the expected count: screens 1 and 2 expect 0, screens 3
                // to 5 expect 1, and screen 6 expects 2.
                Assert.Equal(screen / 3, Shown());
            }
            // Init calls are left out: each show comes right after a load, and a new load follows
            // it.
            Assert.Equal(new[] { "AdmobAd.LoadInterstitialAd", "AdmobAd.ShowInterstitialAd", "AdmobAd.LoadInterstitialAd", "AdmobAd.ShowInterstitialAd", "AdmobAd.LoadInterstitialAd" },
                Log.FindAll(l => l.StartsWith("AdmobAd.") && !l.StartsWith("AdmobAd.Init")));
        }

        [Fact]
        public void CountScreenZeroNeverShowsAnInterstitial()
        {
            ((BuildSettingAsset)Resources.Load("BuildConfigAsset")).countScreen = 0;
            Set(typeof(AdManager), "_instance", null);

            for (int screen = 0; screen < 10; screen++) AdManager.Instance.ScreenIsDone();

            Assert.Equal(0, Shown());
            Set(typeof(AdManager), "_instance", null);
        }
    }
}

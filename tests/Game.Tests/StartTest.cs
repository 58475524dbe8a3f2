/*
 * Checks the startup sequence that an AppStart object drives once the engine starts.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTest : EngineTest
    {
        [Fact]
        public void AppStartOpensTrackingAsksAnInterstitialAndLoadsTheMenu()
        {
            new GameObject("AppStart", typeof(AppStart));
            Engine.Start(typeof(AppStart).Assembly);
            Assert.Contains("AdmobAd.LoadInterstitialAd", Log);

            // The interstitial request is logged as soon as Start runs, but the session, frame
            // rate and level change only show up after one step.
            Engine.Step();

            Assert.Contains("FlurryAgent.onStartSession countly-key-placeholder", Log);
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal("Menu", Application.loadedLevelName);
            Assert.Null(Object.FindObjectOfType<AppStart>());
        }
    }
}

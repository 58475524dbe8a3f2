/*
 * Checks that the social unlocks post the built share texts and answer through their callbacks. It
 * also checks that the on-screen Twitter test menu reaches each Twitter call in turn and quits on
 * Escape. The menu is clicked at screen points, and the resulting log lines are matched as one
 * joined string.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SocialTest : EngineTest
    {
        [Fact]
        public void SocialUnlocksPostTheBuildTextsAndAnswerOnTheirCallbacks()
        {
            // Both unlocks answer within their calls, Facebook first, through the success
            // callbacks. The third argument is null in both.
            var answers = new List<string>();
            SocialUtil.Instance.unlockFacebook(() => answers.Add("fb"), () => answers.Add("fb error"), null);
            SocialUtil.Instance.unlockTwitter(() => answers.Add("twitter"), () => answers.Add("twitter error"), null);

            Assert.Equal(new[] { "fb", "twitter" }, answers);
            Assert.Equal(new[] {
                "SocialShare.PostToFacebook https://game.example/share Tracing letters and digits A game for young children Trace letters and digits and earn medals.",
                "FBUtil.GetMyProfile",
                "SocialShare.PostToTwitter We trace letters and digits! https://game.example/share" }, Log);
        }

        /// <summary>
        /// Converts y measured from the top edge into Unity's bottom-up screen y. Press and release
        /// land on separate frames.
        /// </summary>
        static void Click(float x, float yFromTop)
        {
            Vector2 at = new Vector2(x, Screen.height - yFromTop);
            Engine.SetMouse(at, true);
            Engine.Step();
            Engine.SetMouse(at, false);
            Engine.Step();
        }

        [Fact]
        public void EachTwitterTestButtonReachesTwitterAndEscapeQuits()
        {
            new GameObject("TwitterSNSTest", typeof(TwitterSNSTest));
            // Buttons sit in columns at x 100, 350 and 600 and rows at y 40, 110 and 180 from the
            // top. The click at (350, 180) comes before and after the one at (100, 180), so the
            // login check is expected to log True, then False.
            float[] column = { 100, 350, 600 };
            Click(column[2], 110);
            Click(column[1], 180);
            Click(column[0], 180);
            Click(column[1], 180);
            Click(column[0], 40);
            Click(column[1], 40);
            Click(column[2], 40);
            Click(column[1], 110);
            Click(column[0], 110);
            // The image post is logged later, so the loop sleeps 10 ms between frames for at most
            // 1500 rounds.
            for (int i = 0; i < 1500 && !Log.Exists(l => l.StartsWith("TwitterSNS.PostImage")); i++)
            {
                Thread.Sleep(10);
                Engine.Step();
            }
            Assert.DoesNotContain("Application.Quit", Log);
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();

            // Message ids vary, so the joined log is matched around them with StartsWith, Contains
            // and EndsWith.
            string said = string.Join("\n", Log);
            Assert.StartsWith("TwitterSNS.Login\nTwitterSNS.Instance().IsUserLoggedIn(): True\nTwitterSNS.Logout\nTwitterSNS.Instance().IsUserLoggedIn(): False\n"
                + "TwitterSNS.PostMessage This is a test message. (TEST MSGID: ", said);
            Assert.Contains(")\nTwitterSNS.PostMessage Cool unity3d plugins here. (TEST MSGID: ", said);
            Assert.EndsWith(") http://www.neatplug.com\nTwitterSNS.PostScreenShot ScreenShot Description\nTwitterSNS.FollowUser neatplug\n"
                + "TwitterSNS.PostImage 0 bytes Image description\nApplication.Quit", said);
        }
    }
}

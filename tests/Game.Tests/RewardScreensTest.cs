/*
 * Runs the letter win screen and the thank-you screen frame by frame and checks what each shows
 * and when. The win screen test builds words, stars, buttons, trumpets and confetti by hand. It
 * replays one symbol for 1, 2, 3 and again 3 stars, checking the word, sound, star count, effects
 * and button shake of each run. The thank-you test follows three candies with butterflies from the
 * jar, past a waypoint and back home before OnComplete fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RewardScreensTest : EngineTest
    {
        /// <summary>
        /// Steps at most 1500 frames until the condition holds, then asserts it. A screen that
        /// never reaches the state fails the test instead of hanging it.
        /// </summary>
        static void Until(Func<bool> done)
        {
            for (int i = 0; i < 1500 && !done(); i++) Engine.Step();
            Assert.True(done());
        }

        /// <summary>
        /// Each named clip is added with length 0.5. The default clip, Fly, lasts 1 second and is
        /// assigned to clip rather than added through AddClip.
        /// </summary>
        static Animation Anim(GameObject parent, string name, params string[] clips)
        {
            var a = Child(parent, name, typeof(RectTransform), typeof(Animation)).GetComponent<Animation>();
            foreach (string c in clips) a.AddClip(new AnimationClip { length = 0.5f }, c);
            a.clip = new AnimationClip { name = "Fly", length = 1 };
            return a;
        }

        /// <summary>
        /// Adds a word carrying the given effect component, with one letter at local (1, 0, 0)
        /// placed in the component's lt list through Set. The letter is returned so its world
        /// position can be compared with its rest point.
        /// </summary>
        static Transform Word(GameObject screen, Type effect)
        {
            GameObject word = Child(screen, effect.Name, typeof(RectTransform), effect);
            Transform letter = Child(word, "letter").transform;
            letter.localPosition = new Vector3(1, 0, 0);
            Set(word.GetComponent(effect), "lt", new List<Transform> { letter });
            return letter;
        }

        [Fact]
        public void LetterWinScreenShowsTheStarsSoundConfettiAndTrumpetsThenShakesButtonsUntilAChoice()
        {
            Tracking.StartTraking();
            GameObject root = Root("LetterWinScreen", typeof(RectTransform), typeof(LetterWinScreen));
            var screen = root.GetComponent<LetterWinScreen>();
            // Each word's index is the star count minus one: the two NiceWork words serve 1 and 2
            // stars, and WellDone serves 3.
            var letters = new[] { Word(root, typeof(NiceWork)), Word(root, typeof(NiceWork)), Word(root, typeof(WellDone)) };
            screen.Word = letters.Select(l => l.parent.gameObject).ToList();
            for (int i = 0; i < 3; i++) Child(Anim(root, "Star", "FullStar", "ScaleStar").gameObject, "full");
            // This must run before the button animations exist, or GetComponentsInChildren would
            // pull them into the star list.
            screen.listStarAnimation = root.GetComponentsInChildren<Animation>(true).ToList();
            screen.listBtnAnimation = new List<Animation> { Anim(root, "Restart", "ButtonShift"), Anim(root, "Next", "ButtonShift") };
            screen.trumpetLeft = (RectTransform)Child(root, "TrumpetLeft", typeof(RectTransform)).transform;
            screen.trumpetRight = (RectTransform)Child(root, "TrumpetRight", typeof(RectTransform)).transform;
            screen.Particles = Child(root, "Particles");
            var confetti = Child(screen.Particles, "Confetti", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            screen.trumpetsAnimation = Child(root, "Trumpets", typeof(TrumpetsAnimation)).GetComponent<TrumpetsAnimation>();
            int restarts = 0, nexts = 0;
            screen.OnRestartButtonClick.AddListener(() => restarts++);
            screen.OnNextButtonClick.AddListener(() => nexts++);

            var bounds = new List<float[]>();
            foreach (int stars in new[] { 1, 2, 3, 3 })
            {
                MiniGameData.MEDAL medal;
                // Errors are 3 minus the wanted stars, so the four runs use 2, 1, 0 and 0 errors.
                // Clearing the log leaves only this run's sound and events to search.
                GameData.Instance.currentProfile.OnSymbolMedalDone(3, "cat", 3 - stars, out medal);
                Log.Clear();
                Transform letter = letters[stars - 1];
                Vector3 rest = letter.position;

                screen.startShowing(3, "cat");

                Assert.Equal(new[] { letter.parent.gameObject }, screen.Word.Where(w => w.activeSelf));
                Assert.Contains("AudioSource plays " + new[] { "cg_5", "cg_6", "cg_2" }[stars - 1], Log);
                Frames(36);
                Assert.Equal(Vector3.one, letter.parent.localScale);
                Assert.NotEqual(rest, letter.position);
                if (stars > 1)
                {
                    Until(() => screen.Particles.activeSelf);
                    Assert.True(confetti.isPlaying);
                    // The trumpets turn to 90 and 270 degrees only for three stars and stay at 0
                    // for two, checked to two decimal places.
                    Assert.Equal(stars == 3 ? 90 : 0, screen.trumpetLeft.eulerAngles.z, 2);
                    Assert.Equal(stars == 3 ? 270 : 0, screen.trumpetRight.eulerAngles.z, 2);
                }
                Until(() => screen.listStarAnimation[0].IsPlaying("FullStar"));
                Assert.Equal(stars, screen.listStarAnimation.Count(a => a.IsPlaying("FullStar")));
                Assert.Equal(stars > 1, screen.Particles.activeSelf);
                var pulse = new List<Vector3>();
                // Trumpet scale is sampled over 90 frames and shows more than three distinct
                // values only for three stars. Each three-star run stores its x and y minimum and
                // maximum so the two runs can be compared.
                for (int f = 0; f < 90; f++, Engine.Step()) pulse.Add(screen.trumpetsAnimation.transform.localScale);
                Assert.Equal(stars == 3, pulse.Distinct().Count() > 3);
                if (stars == 3) bounds.Add(new[] { pulse.Min(s => s.x), pulse.Max(s => s.x), pulse.Min(s => s.y), pulse.Max(s => s.y) });
                Until(() => screen.listBtnAnimation.Any(a => a.IsPlaying("ButtonShift")));
                Assert.Equal(rest, letter.position);

                // One star presses Restart and the others press Next. After one second, no button
                // animation may play for 360 frames, so the choice must end the shake.
                if (stars == 1) screen.OnBtnRestartClick(); else screen.OnBtnNextLetterClick();

                Assert.Contains("FlurryAgent.logEvent mg3_done_" + (stars == 1 ? "refresh" : "next") + " {}", Log);
                Seconds(1);
                for (int f = 0; f < 360; f++)
                {
                    Engine.Step();
                    Assert.DoesNotContain(screen.listBtnAnimation, a => a.isPlaying);
                }
            }
            Assert.Equal(1, restarts);
            Assert.Equal(3, nexts);
            // Both three-star runs must pulse within the same bounds, to 1e-4, so showing the
            // screen again repeats the same trumpet pulse.
            Assert.Equal(bounds[0], bounds[1], (a, b) => Math.Abs(a - b) < 1e-4);
        }

        [Fact]
        public void ThankYouScreenPaintsButterfliesAndFliesEveryCandyHomeBeforeOnComplete()
        {
            GameObject root = Root("ThankYouScreen", typeof(ThankYouScreen));
            var screen = root.GetComponent<ThankYouScreen>();
            screen.jar = Child(root, "Jar", typeof(Animation));
            // The jar sits below the candies, which start at (i, 3, 0). The assert after
            // startShowing expects every candy to be moved to the jar at once.
            screen.jar.transform.position = new Vector3(0, -4, 0);
            screen.tempPos.Add(Child(root, "Waypoint").transform);
            GameObject letter = Child(root, "A");
            screen.letterColorConfigs.Add(new ThankYouScreen.LetterColorConfig { letterGo = letter, bodyColor = Color.red, wingsColor = Color.white });
            var butterflies = new List<ButterflyControl>();
            for (int i = 0; i < 3; i++)
            {
                GameObject candy = Child(letter, "Candy");
                candy.transform.position = new Vector3(i, 3, 0);
                var b = Anim(candy, "Butterfly").gameObject.AddComponent<ButterflyControl>();
                b.body = b.gameObject.AddComponent<SpriteRenderer>();
                b.wings.Add(Child(b.gameObject, "Wing", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
                candy.AddComponent<ThankCandyPosition>();
                butterflies.Add(b);
            }
            // Home positions are taken before the start. Each butterfly's parent is its candy,
            // which is the object the screen moves.
            var homes = butterflies.Select(b => b.transform.parent.position).ToList();
            int completed = 0;
            screen.OnComplete.AddListener(() => completed++);

            screen.startShowing();

            Assert.All(butterflies, b => Assert.Equal(new[] { Color.red, Color.white }, new[] { b.body.color, b.wings[0].color }));
            Assert.All(butterflies, b => Assert.Equal(screen.jar.transform.position, b.transform.parent.position));
            Frames(30);
            Assert.All(butterflies, b => Assert.True(b.GetComponent<Animation>().isPlaying));
            // At 3 seconds exactly one candy is at Vector3.zero while two are still home. At 10
            // seconds OnComplete has not fired; by 11.5 it has fired once, with every candy home.
            Seconds(3);
            Assert.Equal(1, butterflies.Count(b => b.transform.parent.position == Vector3.zero));
            Assert.Equal(2, butterflies.Count(b => homes.Contains(b.transform.parent.position)));
            Seconds(7);
            Assert.Equal(0, completed);
            Seconds(1.5f);
            Assert.Equal(1, completed);
            Assert.Equal(homes, butterflies.Select(b => b.transform.parent.position));
        }
    }
}

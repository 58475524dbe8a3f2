/*
 * Tests the main menu, which MenuScene builds as the scene lays it out; each further MenuScene
 * call stands for coming back to the menu. A level click fades the loader in, logs the click and
 * loads the minigame, and the next menu restores the level list's scroll. Locked levels open by
 * purchase or by a social post, and the unlock survives a restart. The extra buttons open links or
 * the parents' area. Profiles set the current player, the faces and the medals, and the remaining
 * tests cover the banner, walking characters, crossing symbols, clouds and bubbles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTest : EngineTest
    {
        /// <summary>The Menu scene's objects: markers at x -2 and 2, level list, faces, closed parents' area and social panel.</summary>
        static Menu MenuScene()
        {
            GameObject root = Root("Menu", typeof(Menu));
            Menu menu = root.GetComponent<Menu>();
            // One object serves as both the symbol marker and the personage marker on each side.
            menu.LeftSymbolPosition = menu.LeftPersonagePosition = Child(root, "Left");
            menu.RightSymbolPosition = menu.RightPersonagePosition = Child(root, "Right");
            menu.LeftPersonagePosition.transform.position = new Vector3(-2, 0, 0);
            menu.RightPersonagePosition.transform.position = new Vector3(2, 0, 0);
            // The anchoredPosition of the level list is its scroll, which a later menu is expected
            // to restore.
            menu.levelItemsRoot = (RectTransform)Child(root, "Levels", typeof(RectTransform)).transform;
            menu.faceInMainMenu = Child(root, "Face", typeof(RectTransform), typeof(RawImage)).GetComponent<RawImage>();
            menu.faceInParentMenu = Child(root, "ParentFace", typeof(RectTransform), typeof(RawImage)).GetComponent<RawImage>();
            menu.parentArea = Child(root, "ParentArea");
            menu.socialUnlockPanel = Child(root, "SocialUnlock");
            // Both panels start closed; the tests check when they open.
            menu.parentArea.SetActive(false);
            menu.socialUnlockPanel.SetActive(false);
            root.SetActive(true);
            return menu;
        }

        /// <summary>A level item of the level list, with its lock over it.</summary>
        static BtnUnlockLevel LevelButton(Menu menu, int level)
        {
            GameObject go = Child(menu.levelItemsRoot.gameObject, "Level" + level, typeof(BtnLevelSelect));
            // The lock is a child of the level item and is linked back to it, so a click on the
            // lock can reach the level number and the menu.
            BtnUnlockLevel unlock = Child(go, "Lock", typeof(BtnUnlockLevel)).GetComponent<BtnUnlockLevel>();
            unlock.btnLevelSelect = go.GetComponent<BtnLevelSelect>();
            unlock.btnLevelSelect.menu = menu;
            unlock.btnLevelSelect.levelNumber = level;
            return unlock;
        }

        static BtnAction ActionButton(Menu menu, Menu.BUTTON_ACTION action)
        {
            BtnAction button = Child(menu.gameObject, action.ToString(), typeof(BtnAction)).GetComponent<BtnAction>();
            button.menu = menu;
            button.buttonAction = action;
            return button;
        }

        [Fact]
        public void ALevelClickFadesInTracksSavesAndLoadsItsGameAndTheNextMenuRestoresTheScrollAndFadesOut()
        {
            Tracking.StartTraking();
            Menu menu = MenuScene();
            Frames(1);
            // The scroll is set after the first frame, once the menu has started.
            menu.levelItemsRoot.anchoredPosition = new Vector2(-300, 0);

            // The handler gets null event data.
            LevelButton(menu, 3).btnLevelSelect.OnPointerClick(null);
            // 30 frames are half a second, so the fade-in is about half done and the level is not
            // loaded yet.
            Frames(30);
            Loader loader = Loader.Instance;
            Assert.True(loader.canvas.activeSelf);
            Assert.InRange(loader.imageAlpha.color.a, 0.4f, 0.6f);
            Assert.DoesNotContain("Loaded level Minigame3", Log);
            // About a second later the fade is full, Minigame3 has loaded, the click event is
            // logged and level 3 is recorded as played.
            Seconds(1);
            Assert.Equal(1f, loader.imageAlpha.color.a);
            Assert.Contains("FlurryAgent.logEvent click_mg_3 {}", Log);
            Assert.Equal("Minigame3", Application.loadedLevelName);
            Assert.Equal(3, GamePropertyManager.Instance.PlayedLevel);

            // The next menu gets the saved scroll of -300 back and keeps the parents' area closed.
            // The loader stays up until it has faded out, about 1.1 seconds later.
            menu = MenuScene();
            Frames(1);
            Assert.Equal(new Vector2(-300, 0), menu.levelItemsRoot.anchoredPosition);
            Assert.False(menu.parentArea.activeSelf);
            Assert.True(loader.canvas.activeSelf);
            Seconds(1.1f);
            Assert.False(loader.canvas.activeSelf);
        }

        [Fact]
        public void AnIapLevelUnlocksOnlyWhenPaidAndASocialLevelByAPost()
        {
            PurchaseUtil.Instance.InitUnibill();
            Menu menu = MenuScene();
            // After the first frame the lock of level 7 is gone, so level 7 is free. Level 8 stays
            // locked throughout.
            BtnUnlockLevel iap = LevelButton(menu, 5), social = LevelButton(menu, 6), demo = LevelButton(menu, 7), locked = LevelButton(menu, 8);
            BtnAction facebook = ActionButton(menu, Menu.BUTTON_ACTION.EXTRA_FACEBOOK);
            Frames(1);
            Assert.False(demo.gameObject.activeSelf);

            // The purchase answers Unpaid, so level 5, at index 4 of the list, stays LOCKED_IAP
            // and keeps its lock.
            iap.OnPointerClick(null);
            Assert.Contains("Unibiller.initiatePurchase rg.preschool.level_5: Unpaid", Log);
            Assert.Equal(GameData.TYPE_LEVEL.LOCKED_IAP, GameData.Instance.listlockedLevelInfo[4]);
            Assert.True(iap.gameObject.activeSelf);
            // With the answer Pay, the same click removes the lock of level 5, while the lock of
            // level 8 stays.
            Unibiller.AnswerInTest(Unibiller.StandInAnswer.Pay);
            iap.OnPointerClick(null);
            Assert.False(iap.gameObject.activeSelf);
            Assert.True(locked.gameObject.activeSelf);

            // Level 6, at index 5, is LOCKED_FB_TWITTER, so its click opens the social panel
            // instead of starting a purchase.
            social.OnPointerClick(null);
            Assert.True(menu.socialUnlockPanel.activeSelf);
            Assert.Equal(GameData.TYPE_LEVEL.LOCKED_FB_TWITTER, GameData.Instance.listlockedLevelInfo[5]);
            // With the panel open, the Facebook action posts the share text, closes the panel and
            // unlocks level 6. It does not open any link.
            facebook.OnButtonClick();
            Assert.Contains("SocialShare.PostToFacebook https://game.example/share Tracing letters and digits A game for young children Trace letters and digits and earn medals.", Log);
            Assert.False(menu.socialUnlockPanel.activeSelf);
            Assert.False(social.gameObject.activeSelf);
            Assert.DoesNotContain(Log, l => l.StartsWith("Application.OpenURL"));

            // Restart drops the player data held in memory, so the FREE values below come back
            // from saved data.
            Restart();
            Assert.Equal(GameData.TYPE_LEVEL.FREE, GameData.Instance.listlockedLevelInfo[4]);
            Assert.Equal(GameData.TYPE_LEVEL.FREE, GameData.Instance.listlockedLevelInfo[5]);
        }

        [Fact]
        public void ExtraButtonsOpenTheirLinksAndTheParentsAreaComesInFrontAndAgainWithTheNextMenu()
        {
            Menu menu = MenuScene();
            Frames(1);
            // Each action is clicked once. Exactly two of them are expected to open links, in this
            // order.
            foreach (Menu.BUTTON_ACTION action in Enum.GetValues(typeof(Menu.BUTTON_ACTION)))
                ActionButton(menu, action).OnButtonClick();

            Assert.Equal(new[] { "Application.OpenURL https://game.example", "Application.OpenURL https://facebook.example/game" },
                Log.Where(l => l.StartsWith("Application.OpenURL")));
            Assert.True(menu.parentArea.activeSelf);
            // Opening the parents' area moves it to the last sibling under the menu, so it is
            // drawn over the rest.
            Assert.Equal(menu.transform.childCount - 1, menu.parentArea.transform.GetSiblingIndex());

            // After loading the Menu level, the new menu is expected to open the parents' area
            // again by itself.
            Application.LoadLevel("Menu");
            menu = MenuScene();
            Frames(1);
            Assert.True(menu.parentArea.activeSelf);
        }

        [Fact]
        public void AChosenProfileIsCurrentWithItsPhotoOnBothFacesShowsItsMedalsAndAnEditedProfileKeepsItsNewName()
        {
            Menu menu = MenuScene();
            GameObject root = Root("Profile2", typeof(RectTransform));
            ItemProfile item = root.AddComponent<ItemProfile>();
            item.menu = menu;
            item.frameOwner = root.AddComponent<Image>();
            item.listOtherFrames.Add(Child(root, "OtherFrame", typeof(RectTransform), typeof(Image)).GetComponent<Image>());
            item.selectedSprite = new Sprite();
            item.unSelectedSprite = new Sprite();
            item.photoOwner = Child(root, "Photo", typeof(RectTransform), typeof(RawImage)).GetComponent<RawImage>();
            item.photoOwner.texture = new Texture2D(8, 8);
            item.parentMedal = (RectTransform)Child(root, "Medals", typeof(RectTransform)).transform;
            for (int i = 0; i < 4; i++)
                item.listMedals.Add(Child(item.parentMedal.gameObject, "Medal" + i, typeof(RectTransform), typeof(Image)));
            item.listMedals[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-40, 0);
            item.goldColor = Color.red;
            item.bronzeColor = Color.black;
            ItemEditProfile edit = root.AddComponent<ItemEditProfile>();
            edit.nameText = root.AddComponent<InputField>();
            root.SetActive(true);
            item.IdProfile = 2;

            // The click makes profile 2 current and puts its photo on both faces. Its own frame
            // gets the selected sprite and every other frame the unselected one.
            item.OnBtnItemClick();
            Assert.Equal(2, GameData.Instance.currentProfile.id);
            Assert.Same(item.photoOwner.texture, menu.faceInMainMenu.texture);
            Assert.Same(item.photoOwner.texture, menu.faceInParentMenu.texture);
            Assert.Same(item.selectedSprite, item.frameOwner.sprite);
            Assert.Same(item.unSelectedSprite, item.listOtherFrames[0].sprite);

            // Two points give one medal. The medal row moves to x 40, which cancels the first
            // medal's -40, so a single medal sits at the centre.
            item.setMedals(2);
            Assert.Equal(new[] { true, false, false, false }, item.listMedals.Select(m => m.activeSelf));
            Assert.Equal(40f, item.parentMedal.anchoredPosition.x);
            // Seven points give three medals, two gold and then one bronze, and the row goes back
            // to x 0.
            item.setMedals(7);
            Assert.Equal(new[] { Color.red, Color.red, Color.black }, item.listMedals.Take(3).Select(m => m.GetComponent<Image>().color));
            Assert.False(item.listMedals[3].activeSelf);
            Assert.Equal(0f, item.parentMedal.anchoredPosition.x);

            // Ending the edit of profile 1 saves the name Bob. After a restart, the current
            // profile is not profile 1 and keeps the default name.
            edit.IdProfile = 1;
            edit.nameText.text = "Bob";
            edit.onTextEndEdit();
            Restart();
            Assert.Equal(GameSettings.defaultUserName, GameData.Instance.currentProfile.name);
            Assert.Equal("Bob", GameData.Instance.listProfiles.Find(p => p.id == 1).name);

            // This builds a minimal PNG header: the signature letters start at offset 1, and the
            // big-endian width field at bytes 16 to 19 holds 64. The file is saved under the id of
            // profile 2.
            byte[] png = new byte[24];
            "PNG".Select(c => (byte)c).ToArray().CopyTo(png, 1);
            png[19] = 64;
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "2.png"), png);
            // The new menu reads 2.png, the file named after the current profile's id, and both
            // faces show the same texture read from it.
            Application.LoadLevel("Menu");
            menu = MenuScene();
            Frames(1);
            Assert.Equal(64, menu.faceInMainMenu.texture.width);
            Assert.Same(menu.faceInMainMenu.texture, menu.faceInParentMenu.texture);
        }

        [Fact]
        public void TheBannerTracksItsIdAndOpensItsLink()
        {
            // Each test starts with tracking stopped, so it is turned on here for the click event
            // to reach the log.
            Tracking.StartTraking();
            Ad ad = new GameObject("Ad", typeof(Ad)).GetComponent<Ad>();
            ad.setId("2");
            ad.setURL("https://store.example/app");

            ad.btnAdClick();

            Assert.Contains("FlurryAgent.logEvent click_ad_2 {}", Log);
            Assert.Contains("Application.OpenURL https://store.example/app", Log);
        }

        [Theory]
        [InlineData(typeof(Dog), "run bow walk tail")]
        [InlineData(typeof(Girl), "run_anim catch_anim")]
        [InlineData(typeof(Mermaid), "swim_anim wheel_anim")]
        [InlineData(typeof(Boyfish), "swim circle")]
        [InlineData(typeof(Girlfish), "swim circle")]
        public void ACharacterWalksToOneEndRaisesTheEventAndWalksBackChangingStateOnItsTimers(Type type, string states)
        {
            // A fixed seed keeps the random timers, and so the order of states, the same on every
            // run.
            UnityEngine.Random.InitState(1);
            // The menu supplies the markers at x -2 and 2 that the character walks between.
            MenuScene();
            SkeletonDataAsset asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            // Spine's zero mix time makes each change of animation take effect at once.
            asset.defaultMix = 0;
            // Every animation name that any of these characters uses is added, each half a second
            // long. A state that is not in the expected list would then show up in played.
            foreach (string name in "run tail walk bow run_anim catch_anim stand_anim swim_anim wheel_anim swim circle".Split(' '))
                asset.GetSkeletonData(false).Animations.Add(new Spine.Animation(name, 0.5f));
            GameObject go = Root("Personage");
            SkeletonAnimation animation = go.AddComponent<SkeletonAnimation>();
            animation.skeletonDataAsset = asset;
            PersonageBase personage = (PersonageBase)go.AddComponent(type);
            Set(personage, "animation", animation);
            // With turning on, the first end is expected at x 2 facing y 180, and the return at x
            // -2 facing y 0.
            Set(personage, "needRotate", true);
            go.SetActive(true);
            var ends = new List<string>();
            personage.OnDestinationComplete.AddListener(() =>
                ends.Add(Mathf.RoundToInt(go.transform.position.x) + " " + Mathf.RoundToInt(go.transform.eulerAngles.y)));
            var played = new List<string>();
            string moving = states.Split(' ')[0];
            var movedInSpell = new List<float>();

            // This runs at most 1200 frames, 20 seconds, and stops once both ends are reached.
            // Each frame records the animation and, while it is the moving one, how far x changed.
            for (int i = 0; i < 1200 && ends.Count < 2; i++)
            {
                float x = go.transform.position.x;
                Frames(1);
                // A new spell begins each time the moving animation starts after another one.
                if (animation.AnimationName == moving && played.LastOrDefault() != moving) movedInSpell.Add(0);
                if (animation.AnimationName == moving) movedInSpell[movedInSpell.Count - 1] += Math.Abs(go.transform.position.x - x);
                played.Add(animation.AnimationName);
            }

            Assert.Equal(new[] { "2 180", "-2 0" }, ends);
            // Distinct keeps first appearances, so the states must first appear in exactly the
            // listed order.
            Assert.Equal(states, string.Join(" ", played.Distinct()));
            // At least two moving spells must occur, and none may have zero distance, so every
            // time the moving animation plays, the character really moves.
            Assert.True(movedInSpell.Count > 1);
            Assert.DoesNotContain(0f, movedInSpell);
            Assert.True(go.activeSelf);
        }

        [Fact]
        public void LettersAndDigitsCrossOnceAndHideCloudsWrapAndBubblesKeepUpright()
        {
            MenuScene();
            // Each symbol sits under its own parent, and that parent is what gets hidden and moved
            // after a crossing.
            AnimSymbolBase letter = Child(new GameObject("A"), "Letter", typeof(LetterSymbols)).GetComponent<AnimSymbolBase>();
            AnimSymbolBase digit = Child(new GameObject("1"), "Digit", typeof(DigitSymbols)).GetComponent<AnimSymbolBase>();
            Frames(1);

            letter.moveToRight();
            digit.moveToLeft();
            // After one second the letter is in the middle, at x 0, and still shown. About a
            // second later both have crossed, and their parents are hidden and placed on the
            // marker on the side they went to.
            Seconds(1);
            Assert.InRange(letter.transform.position.x, -0.1f, 0.1f);
            Assert.True(letter.transform.parent.gameObject.activeSelf);
            Seconds(1.1f);
            Assert.False(letter.transform.parent.gameObject.activeSelf);
            Assert.False(digit.transform.parent.gameObject.activeSelf);
            Assert.Equal(new Vector3(2, 0, 0), letter.transform.parent.position);
            Assert.Equal(new Vector3(-2, 0, 0), digit.transform.parent.position);

            GameObject cloud = Root("Cloud", typeof(RectTransform), typeof(CloudScroller));
            Set(cloud.GetComponent<CloudScroller>(), "minLeftPosition", new Vector2(-10, 0));
            Set(cloud.GetComponent<CloudScroller>(), "maxRightPosition", new Vector2(10, 0));
            // At 420 per second and 60 frames per second the cloud moves 7 per frame. The second
            // frame takes it past the right limit of 10 and it wraps to the left limit of -10. The
            // third frame's 7 then leaves it at -3.
            Set(cloud.GetComponent<CloudScroller>(), "speed", 420f);
            GameObject bubble = Child(Root("Fish"), "Bubble", typeof(Bubble));
            cloud.SetActive(true);
            bubble.transform.parent.gameObject.SetActive(true);
            // The fish is tilted by 45 degrees. The bubble is expected to cancel the tilt so that
            // its own angle stays 0.
            bubble.transform.parent.rotation = Quaternion.Euler(0, 0, 45);
            Frames(3);
            Assert.Equal(-3f, ((RectTransform)cloud.transform).anchoredPosition.x, 2);
            Assert.Equal(0, Mathf.RoundToInt(bubble.transform.eulerAngles.z));
        }
    }
}

/*
 * Checks how a player profile scores finished symbols and bonuses, when it awards medals, and what
 * a minigame reset clears. It also checks that profiles, progress and level locks saved by
 * GameData come back on the next start. Most tests report finishes through Done and then read the
 * profile's getters. The last test reads a profile photo from the persistent data folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerDataTest : EngineTest
    {
        /// <summary>
        /// Reports one finished symbol for the current profile and returns the medal it earned.
        /// Errors default to 0, a perfect run. As the medal test shows, most finishes return NONE.
        /// </summary>
        static MiniGameData.MEDAL Done(int minigameId, string symbolId, int errors = 0)
        {
            MiniGameData.MEDAL medal;
            GameData.Instance.currentProfile.OnSymbolMedalDone(minigameId, symbolId, errors, out medal);
            return medal;
        }

        [Fact]
        public void AWordSymbolKeepsItsBestStarsAndShowsTheLast()
        {
            UserProfile profile = GameData.Instance.currentProfile;

            // Stars fall with errors: 1 error gives 2 stars and 0 errors gives 3. The 4-error run
            // leaves the best at 3, while the last-played value drops to 1.
            Done(3, "cat", 1);
            Assert.Equal(2, profile.GetStarsAmount(3, "cat"));
            Done(3, "cat", 0);
            Assert.Equal(3, profile.GetStarsAmount(3, "cat"));
            Done(3, "cat", 4);
            Assert.Equal(3, profile.GetStarsAmount(3, "cat"));
            Assert.Equal(1, profile.GetStarsOfLastPlayedSymbol(3, "cat"));
            Assert.Equal(3, profile.GetBonusesAmount(3));
        }

        [Fact]
        public void MedalsComeAtThirdsOfTheSymbolsAndRaiseOverallStarsOnceUntilGold()
        {
            UserProfile profile = GameData.Instance.currentProfile;
            var medals = new System.Collections.Generic.List<MiniGameData.MEDAL>();
            // Ten distinct symbols are finished with no errors. Medals come at the third, sixth
            // and tenth finish (indexes 2, 5 and 9), so the other seven return NONE.
            for (int i = 0; i < 10; i++) medals.Add(Done(1, i.ToString()));

            Assert.Equal(MiniGameData.MEDAL.BRONZE, medals[2]);
            Assert.Equal(MiniGameData.MEDAL.SILVER, medals[5]);
            Assert.Equal(MiniGameData.MEDAL.GOLD, medals[9]);
            Assert.Equal(7, medals.FindAll(m => m == MiniGameData.MEDAL.NONE).Count);
            // Finishing an already done symbol earns nothing. Bronze, silver and gold have each
            // raised overallStars by one, to 3.
            Assert.Equal(MiniGameData.MEDAL.NONE, Done(1, "0"));
            Assert.Equal(3, profile.overallStars);

            // The reset clears the medal and the done flags. Winning bronze again still leaves
            // overallStars at 3, so a medal counts toward it only the first time.
            profile.resetMiniGameProgress(1);
            Assert.Equal(MiniGameData.MEDAL.NONE, profile.GetCurrentMedal(1));
            Assert.False(profile.IsSymbolDone(1, "0"));
            for (int i = 0; i < 3; i++) Done(1, i.ToString());
            Assert.Equal(MiniGameData.MEDAL.BRONZE, profile.GetCurrentMedal(1));
            Assert.Equal(3, profile.overallStars);
        }

        [Fact]
        public void BonusesAddUpAndOnlyATraceGameResets()
        {
            UserProfile profile = GameData.Instance.currentProfile;
            profile.OnBonusCollected(1, 2);
            profile.OnBonusCollected(1, 1);
            Assert.Equal(3, profile.GetBonusesAmount(1));
            Done(3, "dog");

            // Resetting minigame 1 drops its bonuses from 2 + 1 = 3 to 0. Resetting minigame 3
            // keeps its done symbol.
            profile.resetMiniGameProgress(1);
            profile.resetMiniGameProgress(3);

            Assert.Equal(0, profile.GetBonusesAmount(1));
            Assert.True(profile.IsSymbolDone(3, "dog"));
        }

        [Fact]
        public void TheNextStartReadsBackProfilesProgressAndLocksFromTheSameFolder()
        {
            Assert.Equal(GameData.TYPE_LEVEL.LOCKED_IAP, GameData.Instance.listlockedLevelInfo[4]);
            GameData.Instance.setProfileById(2);
            GameData.Instance.currentProfile.name = "Anna";
            Done(3, "cat", 1);
            GameData.Instance.listlockedLevelInfo[4] = GameData.TYPE_LEVEL.FREE;
            GameData.Instance.Save();

            Restart();

            GameData data = GameData.Instance;
            Assert.Equal(2, data.listProfiles.Count);
            // Profile id 2 sits at list index 1 and is still the selected profile after the
            // restart.
            Assert.Same(data.listProfiles[1], data.currentProfile);
            Assert.Equal("Anna", data.currentProfile.name);
            Assert.Equal(2, data.currentProfile.GetStarsAmount(3, "cat"));
            Assert.Equal(GameData.TYPE_LEVEL.FREE, data.listlockedLevelInfo[4]);
        }

        [Fact]
        public void ProfilePhotosAreTheStoredOnesOfEachProfile()
        {
            GameData.Instance.setProfileById(2);
            byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 48 };
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "2.png"), png);

            LoaderProfileTexture photos = LoaderProfileTexture.Get();

            // Id 1 has no stored file and gets null. Id 2 loads from 2.png with the width 64 the
            // test expects.
            Assert.Null(photos.getProfileTextureById("1"));
            Assert.Equal(64, photos.getProfileTextureById("2").width);
        }
    }
}

using UnityEngine;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames;
using Assets.Scripts.Minigames.Symbols;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class SymbolsBoardGui : BaseMinigameGui
	{
		public void Start()
		{
			// Hides the loading cover only when the entry for this minigame is FREE or the
			// DEMO_FB_TWITTER_SYMBOLS type; MinigameId is treated as 1-based.
			if (GameData.Instance.listlockedLevelInfo[_minigameController.MinigameId - 1] == GameData.TYPE_LEVEL.FREE || GameData.Instance.listlockedLevelInfo[_minigameController.MinigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
			{
				Loader.Instance.HideLoading(null);
			}
		}

		public void BackToMenu()
		{
			// The board is disabled before the fade so it takes no further taps during scene
			// loading.
			Disable();
			SoundManager.StopEverythingVoice();
			SoundManager.PlayBtnClick();
			Tracking.TrackClickMainMenuFromGameEvent(_minigameController.MinigameId);
			Loader.Instance.ShowLoading(() => {
				Application.LoadLevel("Menu");
			});
		}
	}
}

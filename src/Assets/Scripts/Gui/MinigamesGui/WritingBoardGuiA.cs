/*
 * A writing board with a bonus bank display and a help button. The help handler casts the
 * controller to MinigameAController, so the cast throws if another controller type is attached.
 */
using Assets.Scripts.Minigames.MinigamesController;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class WritingBoardGuiA : WritingBoardGui
	{
		[SerializeField] private BonusBank _bonusBank;
		public BonusBank BonusBank
		{
			get { return _bonusBank; }
		}

		public void SetBonusAmount(int amount)
		{
			_bonusBank.SetBonusAmount(amount);
		}

		public void ShowHelpScreen()
        {
			SoundManager.PlayBtnClick();
			Tracking.TrackClickHelpButtonEvent(_minigameController.MinigameId);
			((MinigameAController)_minigameController).ShowHelpScreen();
		}
	}
}

/*
 * Button handlers for a writing board. Each one plays the click sound, reports the click to
 * tracking with the minigame id, and then starts the matching controller coroutine or returns to
 * the symbols board. Most of them first stop any sound sequence in progress, and all are virtual
 * so board subclasses can replace them.
 */
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Profile;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Minigames;
using Assets.Scripts.Minigames.Symbols;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class WritingBoardGui : BaseMinigameGui
	{
		public virtual void LoadNextSymbol()
		{
			SoundManager.StopSequencePlay();
			SoundManager.PlayBtnClick();
			Tracking.TrackClickNextButtonEvent(_minigameController.MinigameId);
			StartCoroutine(_minigameController.StartTaskForNextSymbol());
		}

		public virtual void LoadPreviousSymbol()
		{
			SoundManager.StopSequencePlay();
			SoundManager.PlayBtnClick();
			Tracking.TrackClickPrevButtonEvent(_minigameController.MinigameId);
			StartCoroutine(_minigameController.StartTaskForPreviousSymbol());
		}

		public virtual void RestartWriting()
		{
			// For minigames 3 and 4 the playing sound sequence keeps running through a writing
			// restart; every other id stops it first.
			if (_minigameController.MinigameId != 3 && _minigameController.MinigameId != 4)
				SoundManager.StopSequencePlay();
			SoundManager.PlayBtnClick();
			Tracking.TrackClickRefreshButtonEvent(_minigameController.MinigameId);
			StartCoroutine(_minigameController.RestartWriting());
		}

		/// <summary>
		/// Reported with the same refresh event as RestartWriting, but starts the controller's task
		/// restart instead.
		/// </summary>
		public virtual void RestartTask()
		{
			SoundManager.StopSequencePlay();
			SoundManager.PlayBtnClick();
			Tracking.TrackClickRefreshButtonEvent(_minigameController.MinigameId);
			StartCoroutine(_minigameController.RestartTask());
		}

		public virtual void BackToSymbolsBoard()
		{
			SoundManager.StopSequencePlay();
			SoundManager.PlayBtnClick();
			Tracking.TrackClickBackButtonFromSymbolEvent(_minigameController.MinigameId);
			_minigameController.ShowSymbolsBoard();
		} 
	}
}

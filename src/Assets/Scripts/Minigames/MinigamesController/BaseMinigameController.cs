/*
 * Abstract base of a mini game's controller: subclasses supply the coroutines that step between
 * symbols and restart, and the board display, while the id is the level GamePropertyManager
 * records as played.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Minigames.MinigamesController
{
	/// <summary>
	/// Runs a mini game.
	/// </summary>
	public abstract class BaseMinigameController : MonoBehaviour
	{
		public int MinigameId
		{
			get { return GamePropertyManager.Instance.PlayedLevel; }
		}

		public abstract IEnumerator StartTaskForNextSymbol();
		public abstract IEnumerator StartTaskForPreviousSymbol();
		public abstract IEnumerator RestartWriting();
		public abstract IEnumerator RestartTask();
		public abstract void ShowSymbolsBoard();
	}
}

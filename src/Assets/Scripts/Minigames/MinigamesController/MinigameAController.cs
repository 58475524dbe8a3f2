using System.Collections;

namespace Assets.Scripts.Minigames.MinigamesController
{
	/// <summary>
	/// Runs the tracing mini games.
	/// </summary>
	public class MinigameAController : BaseMinigameController
	{
		public override IEnumerator StartTaskForNextSymbol() { yield break; }
		public override IEnumerator StartTaskForPreviousSymbol() { yield break; }
		public override IEnumerator RestartWriting() { yield break; }
		public override IEnumerator RestartTask() { yield break; }
		public override void ShowSymbolsBoard() { }
		public void ShowHelpScreen() { }
	}
}

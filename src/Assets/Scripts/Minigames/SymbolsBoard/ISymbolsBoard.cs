using System.Collections;

namespace Assets.Scripts.Minigames.SymbolsBoard
{
	/// <summary>
	/// A board of symbol buttons from which a child picks the symbol to trace.
	/// </summary>
	public interface ISymbolsBoard
	{
		void Init( int minigameId );
		void EnableButtons();
		void DisableButtons();
		void ShowImmediatelly();
		void HideImmediatelly();
		IEnumerator ShowRoutine();
		IEnumerator HideRoutine();
		void ShowButtons();
		void HideButtons();
		void SetSymbolButtonNotToHide( string symbolId );
		void ResetButtons();
		void Hide();
		void SetupButtons();
		int GetSymbolIndex( string symbolId );
		string GetSymbolIdByIndex( int index );
		IEnumerator PlaySelectedSymbolButtonAnimation( string symbolId );
	}
}

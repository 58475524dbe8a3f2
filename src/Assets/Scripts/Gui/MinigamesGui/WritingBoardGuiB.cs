/*
 * A writing board that labels the current symbol. The id text shows symbol.Id unchanged, and the
 * name text shows the name SymbolsData returns for that id.
 */
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Symbols;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class WritingBoardGuiB : WritingBoardGui
	{
		[SerializeField]
		private Text _symbolNameText;

		[SerializeField]
		private Text _symbolIdText;

		[SerializeField]
		private SymbolsData _symbolData;

		public void SetSymbolText(BaseSymbol symbol)
		{
			_symbolNameText.text = _symbolData.GetSymbolName(symbol.Id, true);
			_symbolIdText.text = symbol.Id;
		}
	}
}

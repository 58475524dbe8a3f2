/*
 * A symbols board that also forwards a progress value to its TotalProgress bar.
 */
using Assets.Scripts.Minigames;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class SymbolsBoardGuiB : SymbolsBoardGui
	{
		[SerializeField]
		private TotalProgress _totalProgress;
	
		public void SetTotalProgress(float percents)
		{
			_totalProgress.SetProgress(percents);
		}
	}
}

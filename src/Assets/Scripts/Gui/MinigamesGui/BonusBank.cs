using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
	/// <summary>
	/// Shows the bonus points collected in a mini game.
	/// </summary>
	public class BonusBank : MonoBehaviour
	{
		[SerializeField]
		private Text _amountText;

		public void SetBonusAmount(int amount)
		{
			_amountText.text = amount.ToString();
		}
	}
}

using UnityEngine;

namespace Assets.Scripts.Gui.MinigamesGui
{
	/// <summary>
	/// Shows the bonus points collected in a mini game.
	/// </summary>
	public class BonusBank : MonoBehaviour
	{
		public void SetBonusAmount( int amount )
		{
		}
	}
}

using Assets.Scripts.Minigames.MinigamesController;
using UnityEngine;

namespace Assets.Scripts.Gui.MinigamesGui
{
	/// <summary>
	/// The GUI of a mini game, whose buttons call its controller.
	/// </summary>
	public class BaseMinigameGui : MonoBehaviour
	{
		[SerializeField]
		protected BaseMinigameController _minigameController;

		public void Disable()
		{
		}
	}
}

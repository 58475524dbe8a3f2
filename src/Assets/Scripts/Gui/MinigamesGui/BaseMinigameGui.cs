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

		/// <summary>
		/// Its CanvasGroup stops taking taps.
		/// </summary>
		public void Disable()
		{
			GetComponent<CanvasGroup>().interactable = false;
		}
	}
}

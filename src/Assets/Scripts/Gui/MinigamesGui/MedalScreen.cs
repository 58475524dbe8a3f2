/*
 * Shows one of three medal objects for a minigame result and raises OnContinueClick when the
 * continue handler runs. Awake hides all three medals, and Setup then activates only the one
 * matching the given medal. An unhandled medal value only logs an error and leaves the current
 * medal objects as they are.
 */
using Assets.Scripts.Minigames;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class MedalScreen : MonoBehaviour
	{
		[SerializeField]
		private GameObject _bronze;

		[SerializeField]
		private GameObject _silver;

		[SerializeField]
		private GameObject _gold;

		private readonly UnityEvent _onContinueClick = new UnityEvent();

		public UnityEvent OnContinueClick
		{
			get { return _onContinueClick; }
		}

		private void Awake()
		{
			_bronze.SetActive(false);
			_silver.SetActive(false);
			_gold.SetActive(false);
		}

		public void Setup(MiniGameData.MEDAL medal)
		{
			switch (medal)
			{
				case MiniGameData.MEDAL.BRONZE:
					_bronze.SetActive(true);
					_silver.SetActive(false);
					_gold.SetActive(false);
					break;
				case MiniGameData.MEDAL.SILVER:
					_bronze.SetActive(false);
					_silver.SetActive(true);
					_gold.SetActive(false);
					break;
				case MiniGameData.MEDAL.GOLD:
					_bronze.SetActive(false);
					_silver.SetActive(false);
					_gold.SetActive(true);
					break;
				default:
					Debug.LogError("Can not setup medal screen for medal: " + medal);
					break;
			}
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Used as the continue button handler: the click sound starts first, and then every
		/// listener added through OnContinueClick runs.
		/// </summary>
		public void ContinueClick()
		{
			SoundManager.PlayBtnClick();
			_onContinueClick.Invoke();
		}
	}
}

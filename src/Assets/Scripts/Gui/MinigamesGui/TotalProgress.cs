/*
 * Fills a UI image by the given value; fillAmount is clamped to 0..1, so 0.5 is half full and 50
 * is full.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class TotalProgress : MonoBehaviour
	{
		[SerializeField]
		private Image _fillImage;

		public void SetProgress(float percents)
		{
			_fillImage.fillAmount = percents;
		}
	}
}

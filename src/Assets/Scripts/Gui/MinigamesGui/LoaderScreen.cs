/*
 * Fades a full-screen background image in and out as a loading cover. While it is shown, the image
 * moves to the end of its sibling list so it draws over the other UI; once it is hidden, it moves
 * back to the front of the list. Show and Hide are coroutines that ramp the alpha over _fadeTime,
 * and the Immediatelly variants jump straight to the end state.
 */
using System.Collections;
using Assets.Scripts.Gui.MinigamesGui;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
	public class LoaderScreen : MonoBehaviour
	{
		[SerializeField]
		private Image _bg;
		[SerializeField]
		private float _fadeTime;

		public IEnumerator Show()
		{
			this.transform.SetAsLastSibling();
			Color c = _bg.color;
			c.a = 0f;
			_bg.color = c;
			float currTime = 0f;
			float endTime = _fadeTime;

			// If _fadeTime is 0 or less, the loop is skipped and only the final assignment
			// applies. For example, with _fadeTime 0.5 and 0.02 s frames, alpha reaches 1 after 25
			// frames.
			while (currTime < endTime) {
				currTime += Time.deltaTime;
				float normaleTime = currTime / endTime;
				c.a = normaleTime;
				_bg.color = c;
				yield return new WaitForEndOfFrame ();
			}
			c.a = 1f;
			_bg.color = c;
		}

		public IEnumerator Hide()
		{
			Color c = _bg.color;
			c.a = 1f;
			_bg.color = c;

			float currTime = 0f;
			float endTime = _fadeTime;

			while (currTime < endTime)
			{
				currTime += Time.deltaTime;
				float normaleTime = currTime / endTime;
				c.a = 1f - normaleTime;
				_bg.color = c;
				yield return new WaitForEndOfFrame();
			}

			// The image is moved back to the front of the sibling list only after it is fully
			// transparent, so the cover stays on top for the whole fade.
			c.a = 0f;
			_bg.color = c;
			this.transform.SetAsFirstSibling();
		}

		public void ShowImmediatelly()
		{
			this.transform.SetAsLastSibling();
			Color c = _bg.color;
			c.a = 1f;
			_bg.color = c;
		}

		public void HideImmediatelly()
		{
			Color c = _bg.color;
			c.a = 0f;
			_bg.color = c;
			this.transform.SetAsFirstSibling();
		}
	}
}

/*
 * Drives how the board's buttons look: it fades them in or out over the board animation's show or
 * hide time, marks the done symbols and sets each button bobbing. Show and hide each stop the
 * board's own coroutines first, so a new fade ends one still running there.
 */
using System.Collections;
using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using UnityEngine;

namespace Assets.Scripts.Minigames.SymbolsBoard
{
	/// <summary>
	/// Board of SymbolButtonA buttons that fade in and out, bob, and show which symbols are done.
	/// </summary>
	public class SymbolsBoardA : BaseSymbolsBoard
	{
		[SerializeField]
		private SymbolButtonA.AnimationData _buttonAnimationData = null;

		// -------------------------------------

		public override void ShowImmediatelly()
		{
			ShowButtons();
			EnableButtons();
			IsShown = true;
		}

		public override void HideImmediatelly()
		{
			DisableButtons();
			HideButtons();
			IsShown = false;
		}

		/// <summary>
		/// Stops a fade-out still running, so that its end does not hide the board again.
		/// </summary>
		public override IEnumerator ShowRoutine()
		{
			StopAllCoroutines();
			ShowImmediatelly();
			yield return StartCoroutine( FadeButtons( 0f, 1f, _boardAnimData.ShowTime ) );
		}

		public override IEnumerator HideRoutine()
		{
			// Taps stop before the fade-out begins, so a button fading away can't be pressed.
			DisableButtons();
			IsShown = false;
			yield return StartCoroutine( FadeButtons( 1f, 0f, _boardAnimData.HideTime ) );
			// This runs only if the fade ends without being stopped, so a ShowRoutine during the
			// fade keeps the buttons shown.
			HideButtons();
		}

		public override void Hide()
		{
			StopAllCoroutines();
			StartCoroutine( HideRoutine() );
		}

		public override void SetupButtons()
		{
			foreach ( SymbolButtonA button in _symbolButtons )
			{
				if ( GameProfile.Instance.IsSymbolDone( _minigameId, button.SymbolId ) )
				{
					button.SetDone();
				}

				button.SetAnimationData( _buttonAnimationData );
				button.Animate();
			}
		}

		/// <summary>
		/// Ends after one bob, up and down.
		/// </summary>
		public override IEnumerator PlaySelectedSymbolButtonAnimation( string symbolId )
		{
			var button = (SymbolButtonA)_symbolButtons[ GetSymbolIndex( symbolId ) ];
			button.SetAnimationData( _buttonAnimationData );
			button.Animate();
			// With AmplitudeTime 0.4, this waits 0.8 seconds.
			yield return new WaitForSeconds( 2f * _buttonAnimationData.AmplitudeTime );
		}

		// -------------------------------------

		private IEnumerator FadeButtons( float from, float to, float time )
		{
			// A time of zero or less skips the loop. From 0 to 1 over 0.5 s, at t = 0.25 the alpha
			// is 0.5.
			for ( float t = 0f; t < time; t += Time.deltaTime )
			{
				SetButtonsAlpha( Mathf.Lerp( from, to, t / time ) );
				yield return null;
			}

			// The loop stops before t reaches time, so this sets the exact end alpha.
			SetButtonsAlpha( to );
		}

		private void SetButtonsAlpha( float a )
		{
			foreach ( BaseSymbolButton button in _symbolButtons )
			{
				button.SetAlpha( a );
			}
		}
	}
}

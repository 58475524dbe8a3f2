/*
 * Base class for a board of symbol buttons. Awake collects the buttons under the board and records
 * their ids in the same order, so an index maps to a button's id. Update turns a left mouse press
 * into a 2D raycast at the pointer's world position; when that hits a collider tagged
 * SymbolButton, the button's id goes to SymbolButtonClicked, which plays sounds and invokes
 * OnSymbolClick. Subclasses provide showing, hiding and setup. The base handles enabling buttons
 * through their colliders, and showing or hiding them with one id exempt from hiding.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Constants;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Minigames.SymbolsBoard
{
	public abstract class BaseSymbolsBoard : MonoBehaviour, ISymbolsBoard
	{
		[SerializeField]
		protected SymbolsBoardGui _gui = null;
		public SymbolsBoardGui Gui
		{
			get
			{
				return _gui;
			}
		}

		[SerializeField]
		protected GameObject _buttonsRoot = null;
		[SerializeField]
		protected BoardAnimData _boardAnimData = null;
		[SerializeField]
		protected SymbolClickedEvent _onSymbolClick = null;

		public bool IsShown { get; protected set; }

		/// <summary>
		/// Set by Init; SymbolButtonClicked reads it to decide whether to stop sequence playback.
		/// </summary>
		protected int _minigameId;

		protected List<BaseSymbolButton> _symbolButtons;
		/// <summary>
		/// Kept parallel to _symbolButtons: index i holds the id of button i.
		/// </summary>
		protected List<string> _symbolIds;

		public int TotalSymbols
		{
			get
			{
				return _symbolButtons.Count;
			}
		}

		/// <summary>
		/// Id of the one button that HideButtons leaves alone; with the default null, every button
		/// whose id is not null is hidden.
		/// </summary>
		protected string _symbolButtonNotToHide;

		public SymbolClickedEvent OnSymbolClick
		{
			get
			{
				return _onSymbolClick;
			}
		}

		// -------------------------------------

		protected virtual void Awake()
		{
			// GetComponentsInChildren without an includeInactive argument skips inactive objects,
			// so buttons inactive at Awake are never registered.
			_symbolButtons = new List<BaseSymbolButton>( GetComponentsInChildren<BaseSymbolButton>() );

			_symbolIds = new List<string>();

			foreach ( BaseSymbolButton b in _symbolButtons )
			{
				_symbolIds.Add( b.SymbolId );
			}
		}

		protected virtual void Update()
		{
			if ( Input.GetMouseButtonDown( 0 ) )
			{
				// The world point's z is zeroed so the ray lies on the 2D plane; a zero-direction
				// Physics2D.Raycast returns a collider overlapping that point.
				Vector3 mousePos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
				mousePos.z = 0;

				RaycastHit2D hit = Physics2D.Raycast( mousePos, Vector2.zero );

				// Only the single collider returned by the raycast is considered, so overlapping
				// buttons cannot both receive the click.
				if ( hit.collider != null && hit.collider.tag == Tag.SymbolButton )
				{
					var symbolButton = hit.collider.gameObject.GetComponent<BaseSymbolButton>();

					if ( symbolButton == null )
					{
						// A collider tagged as a button but lacking the component logs an error
						// and the click is dropped.
						Debug.LogError( "Game object " + hit.collider.name + " is not symbol button" );
						return;
					}

					SymbolButtonClicked( symbolButton.SymbolId );
				}
			}
		}


		// -------------------------------------
		// ISymbolsBoard members
		// -------------------------------------

		public virtual void Init( int minigameId )
		{
			_minigameId = minigameId;
		}

		public virtual void EnableButtons()
		{
			foreach ( BaseSymbolButton button in _symbolButtons )
			{
				button.Enable();
			}
		}

		public virtual void DisableButtons()
		{
			foreach ( BaseSymbolButton button in _symbolButtons )
			{
				button.Disable();
			}
		}

		public abstract void ShowImmediatelly();
		public abstract void HideImmediatelly();

		public abstract IEnumerator ShowRoutine();
		public abstract IEnumerator HideRoutine();

		public virtual void ShowButtons()
		{
			foreach ( BaseSymbolButton b in _symbolButtons )
			{
				// Alpha is restored before activation, so a button faded earlier reappears fully
				// visible.
				b.SetAlpha( 1f );
				b.gameObject.SetActive( true );
			}
		}

		public virtual void HideButtons()
		{
			foreach ( BaseSymbolButton b in _symbolButtons )
			{
				// The exempt button stays active and keeps its current state because Reset is
				// skipped for it too.
				if ( b.SymbolId == _symbolButtonNotToHide )
				{
					continue;
				}

				b.gameObject.SetActive( false );
				b.Reset();
			}
		}

		public void SetSymbolButtonNotToHide( string symbolId )
		{
			_symbolButtonNotToHide = symbolId;
		}


		public virtual void ResetButtons()
		{
			foreach ( BaseSymbolButton button in _symbolButtons )
			{
				button.Reset();
			}
		}


		public abstract void Hide();
		public abstract void SetupButtons();

		public virtual int GetSymbolIndex( string symbolId )
		{
			// Returns -1 when the id is not on the board.
			return _symbolIds.IndexOf( symbolId );
		}

		public virtual string GetSymbolIdByIndex( int index )
		{
			// Out-of-range indexes log an error and return null; with 5 buttons, indexes 0 to 4
			// are valid and 5 returns null.
			if ( index < 0 )
			{
				Debug.LogError( "Index is less then zero" );
				return null;
			}

			if ( index >= TotalSymbols )
			{
				Debug.LogError( "Index is bigger then total symbols count" );
				return null;
			}

			return _symbolIds[ index ];
		}

		public abstract IEnumerator PlaySelectedSymbolButtonAnimation( string symbolId );

		// -------------------------------------

		protected virtual void SymbolButtonClicked( string symbolId )
		{
			// For minigame ids 2, 3 and 4, sequence playback is stopped before the click sound
			// plays.
			if ( _minigameId == 2 || _minigameId == 3 || _minigameId == 4 )
			{
				SoundManager.StopSequencePlay();
			}

			SoundManager.PlayBtnClick();

			_onSymbolClick.Invoke( symbolId );
		}

		// -------------------------------------

		protected virtual void BeforeShow() { }
		protected virtual void AfterShow() { }
		protected virtual void BeforeHide() { }
		protected virtual void AfterHide() { }

		// -------------------------------------
		// Internal classes
		// -------------------------------------

		[System.Serializable]
		protected class BoardAnimData
		{
			/// <summary>
			/// Timing values default to 1 and are read-only; the class is protected, so it is meant
			/// for subclasses' show and hide code.
			/// </summary>
			[SerializeField]
			private float _showTime = 1f;
			public float ShowTime
			{
				get
				{
					return _showTime;
				}
			}

			[SerializeField]
			private float _hideTime = 1f;
			public float HideTime
			{
				get
				{
					return _hideTime;
				}
			}

			[SerializeField]
			private float _showButtonsTime = 1f;
			public float ShowButtonsTime
			{
				get
				{
					return _showButtonsTime;
				}
			}

			[SerializeField]
			private float _hideButtonsTime = 1f;
			public float HideButtonsTime
			{
				get
				{
					return _hideButtonsTime;
				}
			}
		}
	}

	/// <summary>
	/// Marked Serializable so the event can be a serialized field and wired in the inspector;
	/// listeners receive the clicked symbol id.
	/// </summary>
	[System.Serializable]
	public class SymbolClickedEvent : UnityEvent<string>
	{
	}
}

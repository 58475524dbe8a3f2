using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Constants;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.SymbolsBoard;
using UnityEngine;

namespace Assets.Scripts.Minigames.MinigamesController
{
	/// <summary>
	/// Runs the tracing mini games: a tap on the board starts that symbol's task on the writing
	/// board, where a drag over the current part's points in its order succeeds the part.
	/// </summary>
	public class MinigameAController : BaseMinigameController
	{
		[SerializeField]
		private BaseSymbolsBoard _symbolsBoard = null;
		[SerializeField]
		private SymbolsManager _symbolsManager = null;
		[SerializeField]
		private WritingBoardGuiA _writingBoardGui = null;
		[SerializeField]
		private MedalScreen _medalScreen = null;
		[SerializeField]
		private GameObject _help = null;

		/// <summary>
		/// Indices of the points passed by the current drag, a point held over counted once.
		/// </summary>
		private readonly List<int> _trace = new List<int>();
		private BaseSymbol _symbol;
		private int _errors;

		// -------------------------------------

		private void Start()
		{
			_symbolsBoard.Init( MinigameId );
			_symbolsBoard.OnSymbolClick.AddListener( OnSymbolClick );
			_medalScreen.OnContinueClick.AddListener( ShowSymbolsBoard );
			ShowBonusAmount();
			ShowSymbolsBoard();
		}

		private void Update()
		{
			if ( _symbol == null || _symbol.IsDone() )
			{
				return;
			}

			if ( Input.GetMouseButton( 0 ) )
			{
				Vector3 mousePos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
				mousePos.z = 0;
				RaycastHit2D hit = Physics2D.Raycast( mousePos, Vector2.zero );

				if ( hit.collider != null && hit.collider.tag == Tag.TracingPoint )
				{
					int index = hit.collider.GetComponent<TracingPoint>().Index;

					if ( _trace.Count == 0 || _trace[ _trace.Count - 1 ] != index )
					{
						_trace.Add( index );
					}
				}
				else if ( hit.collider != null && hit.collider.tag == Tag.BonusPoint )
				{
					hit.collider.gameObject.SetActive( false );
					GameProfile.Instance.OnBonusCollected( MinigameId, 1 );
					ShowBonusAmount();
				}
			}
			// A tap that passed no point, as on a GUI button, is no trace.
			else if ( Input.GetMouseButtonUp( 0 ) && _trace.Count > 0 )
			{
				EndTrace();
			}
		}

		// -------------------------------------

		public override IEnumerator StartTaskForNextSymbol()
		{
			return StartTaskForSymbolAt( _symbolsBoard.GetSymbolIndex( _symbol.Id ) + 1 );
		}

		public override IEnumerator StartTaskForPreviousSymbol()
		{
			return StartTaskForSymbolAt( _symbolsBoard.GetSymbolIndex( _symbol.Id ) - 1 );
		}

		/// <summary>
		/// Clears the trace and the parts succeeded so far; the errors stay counted.
		/// </summary>
		public override IEnumerator RestartWriting()
		{
			ResetWriting();
			yield break;
		}

		public override IEnumerator RestartTask()
		{
			StartTask( _symbol.Id );
			yield break;
		}

		public override void ShowSymbolsBoard()
		{
			if ( _symbol != null )
			{
				_symbolsManager.PutSymbolToRoot( _symbol );
			}

			_help.SetActive( false );
			_medalScreen.Hide();
			_writingBoardGui.gameObject.SetActive( false );
			_symbolsBoard.SetupButtons();
			StartCoroutine( _symbolsBoard.ShowRoutine() );
		}

		/// <summary>
		/// Shows where the current part starts and ends; nothing once the symbol is done.
		/// </summary>
		public void ShowHelpScreen()
		{
			TracingPart part = _symbol.GetCurrentTracingPart();

			if ( part != null )
			{
				part.ShowEndings();
				part.SetAtStart( _help.transform );
				_help.SetActive( true );
			}
		}

		// -------------------------------------

		private void OnSymbolClick( string symbolId )
		{
			_symbolsBoard.Hide();
			StartTask( symbolId );
		}

		private void StartTask( string symbolId )
		{
			_symbol = _symbolsManager.GetSymbol( symbolId );
			_symbol.gameObject.SetActive( true );
			_errors = 0;
			ResetWriting();
			_writingBoardGui.gameObject.SetActive( true );
			Tracking.TrackPlaySymbolEvent( MinigameId, symbolId );
		}

		private void ResetWriting()
		{
			_trace.Clear();
			_help.SetActive( false );
			_symbol.ResetSymbol();
			_symbol.SetBordersView();
			_symbol.ShowView();
			_symbol.ShowTracingParts( false );
		}

		/// <summary>
		/// Nothing moves past either end of the board.
		/// </summary>
		private IEnumerator StartTaskForSymbolAt( int index )
		{
			if ( index >= 0 && index < _symbolsBoard.TotalSymbols )
			{
				_symbolsManager.PutSymbolToRoot( _symbol );
				StartTask( _symbolsBoard.GetSymbolIdByIndex( index ) );
			}

			yield break;
		}

		private void EndTrace()
		{
			TracingPart part = _symbol.GetCurrentTracingPart();

			if ( part.MatchesOrder( _trace ) )
			{
				part.LightDots( true );
				_symbol.SetCurrentPartSucceeded();
				// A composite symbol shows its next child's parts.
				_symbol.ShowTracingParts( false );
				_help.SetActive( false );

				if ( _symbol.IsDone() )
				{
					CompleteSymbol();
				}
			}
			else
			{
				_errors++;
			}

			_trace.Clear();
		}

		private void CompleteSymbol()
		{
			_symbol.SetFillView();

			MiniGameData.MEDAL medal;
			GameProfile.Instance.OnSymbolMedalDone( MinigameId, _symbol.Id, _errors, out medal );
			Tracking.TrackSuccessCompleteSymbolEvent( MinigameId, _symbol.Id );
			AdManager.Instance.ScreenIsDone();

			if ( medal != MiniGameData.MEDAL.NONE )
			{
				_medalScreen.Setup( medal );
				_medalScreen.Show();
			}
		}

		private void ShowBonusAmount()
		{
			_writingBoardGui.SetBonusAmount( GameProfile.Instance.GetBonusesAmount( MinigameId ) );
		}
	}
}
